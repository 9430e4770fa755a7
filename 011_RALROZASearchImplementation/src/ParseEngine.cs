/*
 * Parses a search query into formatted tokens step by step and passes the parsed query to the
 * compiler to find matching items. Parse lowercases the text, puts the engine's prefix in front
 * and hands it to InternalParse. InternalParse keeps the tokens that end inside the text shared
 * with the previous query and re-tokenizes only the rest. Each raw token is dispatched through
 * SimpleParser.StateTable by the current parse state and token type, and the handlers append to
 * formattedTokens and advance the read index themselves. QueryInsert builds replacement query text
 * from activeQuery and activeTerm, and the two search methods evaluate the parsed query over a
 * copy of the caller's item set.
 */
using Common.Utility;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Search.Interfaces;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using static System.Collections.Specialized.BitVector32;
using PortableRange = RALROZA.Common.IHitRange;

namespace RALROZA.Search.Implementation
{
    public class ParseEngine : IInternalSearchManager
    {
        /// <summary>
        /// Shared by every engine. An engine with a non-empty prefix takes the current value and
        /// then increments it, so the first such engine gets 0 and the next gets 1; engines without
        /// a prefix all use 0.
        /// </summary>
        private static int RangeIdentifier;

        /// <summary>
        /// Tokens of the term at the end of the query. The parser handlers receive this by ref and
        /// may replace it.
        /// </summary>
        private List<IQueryToken> activeTerm;
        private int _RangeId;

        /// <summary>
        /// Goes in front of every parsed query, so activeQuery holds prefixed text and the
        /// QueryInsert methods strip it back out.
        /// </summary>
        private string _prefixCMD;

        public ILogManager Logger { get; private set; }

        // Runs the log parser and the parser for the "free-text" search field we normally have
        public ParseEngine(string prefixCMD, ILogManager logger, IBookClass newBook)
        {
            _prefixCMD = prefixCMD;
            _RangeId = string.IsNullOrEmpty(_prefixCMD) ? 0 : RangeIdentifier++;

            TermSubset = new();

            VennStopwatch = new();

            Logger = logger;
            Book = newBook;
            formattedTokens = new();
            rawTokens = new();
            // Must run last. It gives activeQuery and activeTerm their first values and puts a
            // single wildcard token into formattedTokens, and InternalParse reads all three on the
            // first real parse.
            Parse("");
        }

        private Stopwatch VennStopwatch { get; set; }

        private ParseResult lastParse;

        public List<ComplexToken> formattedTokens { get; set; }
        public List<IQueryToken> rawTokens { get; set; }

        public IBookClass Book { get; private set; }

        public int RangeId { get { return _RangeId; } }

        public HashSet<int> TermSubset { get; set; }

        public string activeQuery { get; private set; }

        public bool IsValid
        {
            get
            {
                // True when the last parse result has neither the TokenList nor the TokenNo flag
                // set.
                return (lastParse & (ParseResult.TokenList | ParseResult.TokenNo)) <= 0;
            }
        }

        public ParseResult Parse(string searchQuery)
        {
            // Blank input resets to one wildcard token in state Tokens, which the next parse
            // compares against.
            if (String.IsNullOrWhiteSpace(searchQuery))
            {
                formattedTokens.Clear();
                formattedTokens.Add(new ComplexToken(new() { new QueryToken("", TOKENTYPE.WILDCARD) }, ParseResult.Tokens));
                lastParse = ParseResult.Tokens;
                activeQuery = "";
                activeTerm = new();
                return lastParse;
            }
            // Lowercasing happens here, so activeQuery and every comparison in InternalParse work
            // on lowercase text.
            return InternalParse(_prefixCMD + searchQuery.ToLower());
        }
        public PreProcessGroup LastVennParse { get; set; }
        public void GenerateVenn()
        {
        }

        public string QueryInsert(IIntValuePair replaceToken)
        {
            // The negative ids edit the end of the current query; any other id replaces the active
            // term with the pair's value.
            StringBuilder sb = new();
            switch (replaceToken.Id)
            {
                // Drops the final character of the query, strips the prefix and ends with a space;
                // an empty query gives an empty string.
                case -4:
                    if (activeQuery.Length > 0)
                    {
                        string queryText = activeQuery.Substring(0, activeQuery.Length - 1);
                        if (_prefixCMD != "")
                        {
                            queryText = queryText.Replace(_prefixCMD, "");
                        }
                        sb.Append(queryText);
                        sb.Append(" ");
                    }
                    break;
                // Same as -4, but without the trailing space.
                case -3:
                    if (activeQuery.Length > 0)
                    {
                        string queryText = activeQuery.Substring(0, activeQuery.Length - 1);
                        if (_prefixCMD != "")
                        {
                            queryText = queryText.Replace(_prefixCMD, "");
                        }
                        sb.Append(queryText);
                    }
                    break;
                // Keeps the whole query without its prefix and always ends with a colon, even when
                // the query is empty.
                case -2:
                    {
                        string queryText = activeQuery;
                        if (_prefixCMD != "")
                        {
                            queryText = queryText.Replace(_prefixCMD, "");
                        }
                        sb.Append(queryText);
                    }
                    sb.Append(":");
                    break;

                default:
                    {
                        // Cuts the summed token lengths of the active term off the end, which
                        // assumes those tokens form the query's tail. With activeQuery "pfxab cd"
                        // and term "cd" (length 2), "pfxab " remains, and stripping the prefix
                        // leaves "ab ".
                        int index = 0;
                        foreach (IQueryToken item in activeTerm)
                        {
                            index += item.Token.Length;
                        }
                        string newQuery = activeQuery.Substring(0, activeQuery.Length - index);
                        // Replace removes every occurrence of the prefix text, not only the
                        // leading one.
                        if (_prefixCMD != "")
                        {
                            newQuery = newQuery.Replace(_prefixCMD, "");
                        }

                        sb.Append(newQuery);
                    }

                    // The value is escaped before it is inserted; the string overload below
                    // inserts its text as given.
                    sb.Append(Regexes.EscapeString(replaceToken.Value));

                    // A colon is appended only when Filter_ID is set along with at least one of
                    // ItemType, Icon, Under, Level, Range or LogInfo.
                    if ((lastParse & (ParseResult.Filter_ID | ParseResult.Filter_ItemType)) == (ParseResult.Filter_ID | ParseResult.Filter_ItemType) ||

                        (lastParse & (ParseResult.Filter_ID | ParseResult.Filter_Icon)) == (ParseResult.Filter_ID | ParseResult.Filter_Icon) ||

                        (lastParse & (ParseResult.Filter_ID | ParseResult.Filter_Under)) == (ParseResult.Filter_ID | ParseResult.Filter_Under) ||

                        (lastParse & (ParseResult.Filter_ID | ParseResult.Filter_Level)) == (ParseResult.Filter_ID | ParseResult.Filter_Level) ||

                        (lastParse & (ParseResult.Filter_ID | ParseResult.Filter_Range)) == (ParseResult.Filter_ID | ParseResult.Filter_Range) ||

                        (lastParse & (ParseResult.Filter_ID | ParseResult.Filter_LogInfo)) == (ParseResult.Filter_ID | ParseResult.Filter_LogInfo))
                    {
                        sb.Append(":");
                    }
                    break;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Follows the default branch of the overload above, but appends the replacement text
        /// unescaped.
        /// </summary>
        public string QueryInsert(string replaceToken)
        {
            StringBuilder sb = new();

            int index = 0;

            foreach (IQueryToken item in activeTerm)
            {
                index += item.Token.Length;
            }
            string newQuery = activeQuery.Substring(0, activeQuery.Length - index);
            if (_prefixCMD != "")
            {
                newQuery = newQuery.Replace(_prefixCMD, "");
            }
            sb.Append(newQuery);
            sb.Append(replaceToken);
            if ((lastParse & (ParseResult.Filter_ID | ParseResult.Filter_ItemType)) == (ParseResult.Filter_ID | ParseResult.Filter_ItemType) ||

                (lastParse & (ParseResult.Filter_ID | ParseResult.Filter_Icon)) == (ParseResult.Filter_ID | ParseResult.Filter_Icon) ||

                (lastParse & (ParseResult.Filter_ID | ParseResult.Filter_Under)) == (ParseResult.Filter_ID | ParseResult.Filter_Under) ||

                (lastParse & (ParseResult.Filter_ID | ParseResult.Filter_Level)) == (ParseResult.Filter_ID | ParseResult.Filter_Level) ||

                (lastParse & (ParseResult.Filter_ID | ParseResult.Filter_Range)) == (ParseResult.Filter_ID | ParseResult.Filter_Range) ||

                (lastParse & (ParseResult.Filter_ID | ParseResult.Filter_LogInfo)) == (ParseResult.Filter_ID | ParseResult.Filter_LogInfo))
            {
                sb.Append(":");
            }
            return sb.ToString();
        }

        public string GetUnprefixedQuery()
        {
            string queryText = activeQuery;
            if (_prefixCMD != "")
            {
                queryText = queryText.Replace(_prefixCMD, "");
            }

            return queryText;
        }

        private ParseResult InternalParse(string searchQuery)
        {
            // Counts how many leading characters the new query shares with the previous one:
            // "ab:c" followed by "ab:d" gives 3.
            int matchLength = 0;
            while (matchLength < activeQuery.Length)
            {
                if (searchQuery.Length == matchLength || activeQuery[matchLength] != searchQuery[matchLength])
                    break;
                matchLength++;
            }

            // An identical query returns the previous result without reparsing.
            if (matchLength == activeQuery.Length && matchLength == searchQuery.Length)
                return lastParse;

            int loop = 0;
            int indexCount = 0;

            // Finds the first token whose end reaches the shared length and leaves indexCount at
            // the number of characters before it. With token lengths 2, 1, 1 and a shared length
            // of 3, this stops at token 1 with indexCount 2, so a token that ends exactly at the
            // boundary is parsed again.
            while (loop < formattedTokens.Count)
            {
                indexCount += formattedTokens[loop].CharacterCount;
                if (indexCount >= matchLength)
                {
                    indexCount -= formattedTokens[loop].CharacterCount;
                    break;
                }
                loop++;
            }

            // An error token is parsed again from the token before it, whose reading may have
            // depended on the text that followed.
            while (loop > 0 && formattedTokens[loop].ParseState.HasFlag(ParseResult.EndTokenList) && !formattedTokens[loop].ParseState.HasFlag(ParseResult.Tokens))
            {
                TermSubset.Clear();
                loop--;
                indexCount -= formattedTokens[loop].CharacterCount;
            }
            if (loop > 0)
            {
                // Keeps the tokens before loop, tokenizes only the text from indexCount on, and
                // resumes the state machine from the last kept token's state.
                formattedTokens = formattedTokens.GetRange(0, loop);
                rawTokens = Tokenizer.Tokenize(searchQuery.Substring(indexCount));
                lastParse = formattedTokens.Last().ParseState;
            }
            else
            {
                // When nothing can be reused, the whole query is tokenized again, starting from
                // state Tokens.
                formattedTokens.Clear();
                rawTokens = Tokenizer.Tokenize(searchQuery);
                lastParse = ParseResult.Tokens;
                TermSubset.Clear();
            }
            activeQuery = searchQuery;
            // A wildcard sentinel marks the end of input. Reaching it in a state with no matching
            // handler stops the loop instead of raising a parse error.
            rawTokens.Add(new QueryToken("", TOKENTYPE.WILDCARD));
            loop = 0;
            // The loop never increments loop itself. Each handler and ParseError take it by ref,
            // and the loop only progresses when they advance it.
            while (loop <= rawTokens.Count - 1)
            {
                if (!SimpleParser.StateTable.TryGetValue(lastParse, out var tokenEvent))
                {
                    if (rawTokens[loop].Type == TOKENTYPE.WILDCARD)
                        break;
                    SimpleParser.ParseError(this, ref loop, ref activeTerm);
                }
                else if (!tokenEvent.ContainsKey(rawTokens[loop].Type))
                {
                    if (rawTokens[loop].Type == TOKENTYPE.WILDCARD)
                        break;
                    SimpleParser.ParseError(this, ref loop, ref activeTerm);
                }
                else
                {
                    tokenEvent[rawTokens[loop].Type].Invoke(this, ref loop, ref activeTerm);
                }

                // The next state is read from the last formatted token, so each handler sets the
                // following state through what it appends.
                lastParse = formattedTokens.Last().ParseState;
            }
            // The end-of-input handler runs whether the loop stopped at the sentinel or ran out of
            // tokens.
            SimpleParser.ParseEOF(this, ref loop, ref activeTerm);
            VennStopwatch.Restart();
            return lastParse;
        }
        public Tuple<IComplexToken, IComplexToken> ProcessParseEngine(HashSet<int> filterSet, CancellationToken token)
        {
            if (String.IsNullOrEmpty(activeQuery) || filterSet == null)
                return null;

            Stopwatch stp = new();
            // The compiler works on a copy, so the caller's set stays unchanged whatever the
            // compiler does to it.
            HashSet<int> searchSet = new(filterSet);

            stp.Restart();
            // Cancellation is checked once here before compiling, and the token is also passed on
            // to the compiler.
            token.ThrowIfCancellationRequested();
            PreProcessGroup tokenResults = SimpleCompiler.PreProcessParseEngine(this, searchSet, true, true, token);

            stp.Stop();
            Logger.Info("THE RECURSIVE PARSING AND SEARCHING TREE TOOK " + stp.ElapsedMilliseconds.ToString() + " TO RUN THE SEARCH");
            // Returns the group result first and the community result second; either may be null.
            return new(tokenResults.GroupResultToken, tokenResults.CommunityResultToken);
        }

        public Int32 GetHitsForQuery(HashSet<int> filterSet, CancellationToken token)
        {
            if (String.IsNullOrEmpty(activeQuery) || filterSet == null)
                return 0;

            HashSet<int> searchSet = new(filterSet);

            // Runs the same compile with the last flag false and adds the document counts of both
            // results, counting a null result as 0: 3 group documents and no community result give
            // 3.
            var list = SimpleCompiler.PreProcessParseEngine(this, searchSet, true, false, token);
            return (list.GroupResultToken == null ? 0 : list.GroupResultToken.HitDocs.Count) + (list.CommunityResultToken == null ? 0 : list.CommunityResultToken.HitDocs.Count);
        }
    }
    /// <summary>
    /// Tracks a match built up across several groups. It holds one bit per group already matched,
    /// the starting index of each matched part in order, and a countdown.
    /// </summary>
    public class PartialMatch : IEquatable<PartialMatch>, IComparable<PartialMatch>
    {
        internal BitArray MatchKey { get; set; }
        internal List<int> StartingIndexes { get; set; }
        internal int TimeToLive { get; set; }

        internal PartialMatch(int matchIndex, int matchGroupsCount, int matchStartingIndex, int matchTimeToLive)
        {
            // matchIndex must be below matchGroupsCount, or the BitArray indexer throws.
            MatchKey = new BitArray(matchGroupsCount);
            MatchKey[matchIndex] = true;
            StartingIndexes = new() { matchStartingIndex };
            TimeToLive = matchTimeToLive;
        }

        /// <summary>
        /// Extends a match without changing the original. The bits and starting indexes are copied
        /// into new objects before the new group and index are added.
        /// </summary>
        internal PartialMatch(PartialMatch original, int matchIndex, int matchNextStartingIndex, int matchTimeToLive)
        {
            MatchKey = new BitArray(original.MatchKey.Count);
            MatchKey.Or(original.MatchKey);
            MatchKey[matchIndex] = true;
            StartingIndexes = original.StartingIndexes.ToList();
            StartingIndexes.Add(matchNextStartingIndex);
            TimeToLive = matchTimeToLive;
        }

        /// <summary>
        /// Decrements the countdown on the same instance and returns that instance, so both the
        /// prefix and postfix forms change the object itself.
        /// </summary>
        public static PartialMatch operator --(PartialMatch op)
        {
            op.TimeToLive--;
            return op;
        }

        #region IEquatable
        /// <summary>
        /// Equality, ordering and hash all use only the first starting index. Two matches that
        /// start at the same place therefore count as one in a HashSet, whatever groups they cover.
        /// </summary>
        public bool Equals(PartialMatch? other)
        {
            return StartingIndexes.First() == other.StartingIndexes.First();
        }

        public int CompareTo(PartialMatch? other)
        {
            return StartingIndexes.First().CompareTo(other.StartingIndexes.First());
        }
        public override int GetHashCode()
        {
            return StartingIndexes.First();
        }
        #endregion
    }
}
