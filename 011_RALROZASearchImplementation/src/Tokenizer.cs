/*
 * Splits a query string into tokens in one left-to-right pass. Each reserved symbol becomes a
 * one-character token, a run of whitespace becomes one SPACE token, and other characters collect
 * into text runs that are typed when flushed, by keyword or digit pattern through
 * GetTextTokenType, or as ANY_TEXT if they hold an escape. A backslash makes the next character
 * part of the current text run whatever it is, and the backslash itself stays in the token text.
 * GetSymbolTokenType classifies each character first and so decides which path it takes.
 */
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace RALROZA.Search.Implementation
{
    public class Tokenizer
    {
        /// <summary>
        /// Transform a query into a token list
        /// </summary>
        /// <param name="query">The query to tokenize</param>
        public static List<IQueryToken> Tokenize(string query)
        {
            // Builds QueryToken objects so Type and Escaped can be set while building, then
            // returns them as IQueryToken; an empty query returns an empty list.
            var tokens = new List<QueryToken>();
            // True only for the single character right after a backslash.
            bool escaped = false;

            // The pending run, typed NONE while it collects text and SPACE while it collects
            // whitespace.
            QueryToken currToken = new QueryToken(string.Empty, TOKENTYPE.NONE);

            for (int i = 0; i < query.Length; i++)
            {
                var currChar = query[i];
                var currCharType = GetSymbolTokenType(currChar.ToString());

                if (!escaped)
                {
                    // Symbol characters, INVALID ones included, end any pending run and are
                    // emitted alone; fd:x yields fd as FULL_DOCUMENT, the colon as
                    // CATEGORICAL_IDENTIFIER and x as ANY_TEXT.
                    if (currCharType != TOKENTYPE.NONE
                        && currCharType != TOKENTYPE.ESCAPE
                        && currCharType != TOKENTYPE.SPACE)
                    {
                        if (currToken.Token.Length > 0)
                        {
                            currToken.Type = currToken.Escaped ? TOKENTYPE.ANY_TEXT : GetTextTokenType(currToken.Token);
                            tokens.Add(currToken);
                        }

                        currToken = new QueryToken(currChar.ToString(), currCharType);
                        tokens.Add(currToken);
                        currToken = new QueryToken(string.Empty, TOKENTYPE.NONE);
                    }
                    else if (currCharType == TOKENTYPE.NONE)
                    {
                        // A text character extends a text run but ends a whitespace run.
                        if (currToken.Type == TOKENTYPE.NONE)
                        {
                            currToken.Token += currChar.ToString();
                        }
                        else
                        {
                            if (currToken.Token.Length > 0)
                            {
                                currToken.Type = currToken.Escaped ? TOKENTYPE.ANY_TEXT : GetTextTokenType(currToken.Token);
                                tokens.Add(currToken);
                            }

                            currToken = new QueryToken(currChar.ToString(), currCharType);
                        }
                    }
                    else if (currCharType == TOKENTYPE.SPACE)
                    {
                        // Whitespace extends a whitespace run but ends a text run, so "a b" gives
                        // a, a SPACE token and b.
                        if (currToken.Type == TOKENTYPE.SPACE)
                        {
                            currToken.Token += currChar.ToString();
                        }
                        else
                        {
                            if (currToken.Token.Length > 0)
                            {
                                currToken.Type = currToken.Escaped ? TOKENTYPE.ANY_TEXT : GetTextTokenType(currToken.Token);
                                tokens.Add(currToken);
                            }

                            currToken = new QueryToken(currChar.ToString(), currCharType);
                        }
                    }
                    else
                    {
                        // An escape after whitespace starts a new text run.
                        if (currToken.Type == TOKENTYPE.SPACE)
                        {
                            // The whitespace run already carries type SPACE, so it is added
                            // without re-typing.
                            tokens.Add(currToken);
                            currToken = new QueryToken(string.Empty, TOKENTYPE.NONE);
                        }
                        currToken.Token += currChar.ToString();
                        // Marking the run Escaped makes it ANY_TEXT when flushed; for a\(b the
                        // letters, backslash and bracket stay in one token a\(b.
                        escaped = currToken.Escaped = true;
                    }

                }
                else
                {
                    // The escaped character joins the run even when it is a symbol or whitespace,
                    // after which normal classification resumes.
                    currToken.Token += currChar.ToString();
                    escaped = false;
                }
            }

            if (currToken.Token.Length > 0)
            {
                // Flushes the last run; a query ending in a backslash ends with an ANY_TEXT token
                // whose text ends in that backslash, and trailing whitespace ends as a SPACE
                // token.
                currToken.Type = currToken.Escaped ? TOKENTYPE.ANY_TEXT : GetTextTokenType(currToken.Token);
                tokens.Add(currToken);
            }

            return tokens.Cast<IQueryToken>().ToList();
        }

        /// <summary>
        /// Gets the token type for a non-literal token
        /// </summary>
        /// <param name="token">The token to evaluate</param>
        private static TOKENTYPE GetSymbolTokenType(string token)
        {
            TOKENTYPE type = TOKENTYPE.NONE;

            // Tokenize passes one character at a time, so every case is a single character.
            switch (token)
            {
                case @"(":
                    type = TOKENTYPE.OPEN_PARAN;
                    break;
                case @")":
                    type = TOKENTYPE.CLOSE_PARAN;
                    break;
                case @"[":
                    type = TOKENTYPE.OPEN_BRACKET;
                    break;
                case @"]":
                    type = TOKENTYPE.CLOSE_BRACKET;
                    break;
                case ":":
                    type = TOKENTYPE.CATEGORICAL_IDENTIFIER;
                    break;
                case "@":
                    type = TOKENTYPE.AT;
                    break;
                case "/":
                    type = TOKENTYPE.FORWARD_SLASH;
                    break;
                case "^":
                    type = TOKENTYPE.CARAT;
                    break;
                case "&":
                    type = TOKENTYPE.AND;
                    break;
                case "|":
                    type = TOKENTYPE.OR;
                    break;
                case "#":
                    type = TOKENTYPE.HASH;
                    break;
                case "<":
                    type = TOKENTYPE.LESS_THAN;
                    break;
                case ">":
                    type = TOKENTYPE.GREATER_THAN;
                    break;
                case "~":
                    type = TOKENTYPE.TILDE;
                    break;
                case "*":
                    type = TOKENTYPE.BOOLEAN_TERM_ONLY;
                    break;
                case "?":
                    type = TOKENTYPE.BLANK;
                    break;
                case "\"":
                    type = TOKENTYPE.PHRASE;
                    break;
                case @"\":
                    type = TOKENTYPE.ESCAPE;
                    break;
                case "\t":
                case "\n":
                case @" ":
                    type = TOKENTYPE.SPACE;
                    break;
                default:
                    // A character outside ASCII letters, digits and the listed accented Latin
                    // ranges is INVALID and gets its own token; a carriage return, not among the
                    // whitespace cases, lands here too. Everything else stays NONE and joins text
                    // runs.
                    if (Regex.IsMatch(token, @"[^a-zA-Z\d\u00c0-\u00d6\u00d8-\u00F6\u00F8-\u024F]"))
                    {
                        type = TOKENTYPE.INVALID;
                    }
                    break;
            }

            return type;
        }

        /// <summary>
        /// Gets the token type for a non-delimiting token
        /// </summary>
        /// <param name="token">The text of a token to evaluate</param>
        private static TOKENTYPE GetTextTokenType(string token)
        {
            TOKENTYPE type = TOKENTYPE.ANY_TEXT;

            // Keywords match case-insensitively, so hd and Hd both give HEADER_DOCUMENT.
            switch (token.ToUpper())
            {
                case "FD":
                    type = TOKENTYPE.FULL_DOCUMENT;
                    break;
                case "HD":
                    type = TOKENTYPE.HEADER_DOCUMENT;
                    break;
                case @"/":
                    type = TOKENTYPE.FORWARD_SLASH;
                    break;
                case @"@":
                    type = TOKENTYPE.AT;
                    break;
                case "HL":
                    type = TOKENTYPE.HIGHLIGHTED;
                    break;
                case "NT":
                    type = TOKENTYPE.NOT;
                    break;
                case "CMT":
                    type = TOKENTYPE.COMMENTED;
                    break;
                case "AN":
                    type = TOKENTYPE.NOTE;
                    break;
                default:
                    // Only an all-digit run becomes DIGIT, so 12 is DIGIT while 12a stays
                    // ANY_TEXT; an all-whitespace run becomes SPACE.
                    if (Regex.IsMatch(token, @"^\d+$"))
                    {
                        type = TOKENTYPE.DIGIT;
                    }
                    else if (Regex.IsMatch(token, @"^\s+$"))
                    {
                        type = TOKENTYPE.SPACE;
                    }

                    break;
            }
            return type;
        }
    }
}
