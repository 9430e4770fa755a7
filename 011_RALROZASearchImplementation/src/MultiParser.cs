/*
 * Evaluates a boolean expression of numbered operands against token results held in psudoResult,
 * using the book given to LoadBook when combining them. PerformSearch reads the expression one
 * character at a time. It keeps a running result token paired with a flag that picks intersection
 * (true) or merge (false) for the next operand. Parentheses push that running pair onto a stack,
 * and resolveDepth folds a finished group back into the pair beneath it.
 */
using Common.Utility;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Search.Interfaces;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;
using System.Text.RegularExpressions;

namespace RALROZA.Search.Implementation
{
    public class MultiParser
    {
        private IBookClass activeBook;

        public void LoadBook(IBookClass newBook, ILogManager log)
        {
            activeBook = newBook;
        }
        /// <summary>
        /// Maps each operand number written in the criteria to its token result; a number with no
        /// entry is skipped during evaluation.
        /// </summary>
        Dictionary<int, ComplexToken> psudoResult = new();
        public MultiParser()
        {

        }
        private void ConfigureParser(string jsonString)
        {
            if (activeBook != null)
                return;

            if (string.IsNullOrWhiteSpace(jsonString))
            {
            }
        }
        public KeyValuePair<Utility.Enums.ParseResult, string> ParseSegment(int segmentId, string segmentValue)
        {
            if (activeBook != null)
                return new KeyValuePair<ParseResult, string>();

            if (string.IsNullOrWhiteSpace(segmentValue))
            {
                return new KeyValuePair<ParseResult, string>();
            }
            return new KeyValuePair<ParseResult, string>();
        }
        private IEnumerable<IExtendedHeader> PerformSearch()
        {
            List<IExtendedHeader> results = new List<IExtendedHeader>();

            string criteria = "(1)&(2)&(3)&(4)&(5)";
            int loopIndex = 0;
            Stack<KeyValuePair<IComplexToken, bool>> depthStack = new Stack<KeyValuePair<IComplexToken, bool>>();
            KeyValuePair<IComplexToken, bool> currentAction = new();

            // Keyed by each number's starting index, so a multi-digit operand can be read whole
            // when the scan reaches its first digit.
            Dictionary<int, Match> tokenRemaped = new Dictionary<int, Match>();
            foreach (Match matchedItem in Regex.Matches(criteria, @"[0-9]+"))
            {
                tokenRemaped.Add(matchedItem.Index, matchedItem);
            }

            while (loopIndex < criteria.Length)
            {
                string criteriaItem = criteria.Substring(loopIndex, 1);
                switch (criteriaItem)
                {
                    // A group pushes only when a running result exists. At the very start nothing
                    // is pushed, so the matching ")" later finds an empty stack and is ignored.
                    case "(":
                        if (currentAction.Equals(default(KeyValuePair<IComplexToken, bool>)))
                            break;
                        depthStack.Push(currentAction);
                        currentAction = new();
                        break;

                    case "1":
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                    case "8":
                    case "9":
                        Match numberMatch = tokenRemaped[loopIndex];
                        // Moves to the number's last digit so that the loop's increment lands just
                        // past it: for "(12)" the scan at index 1 jumps to 2, then reaches ")" at
                        // 3.
                        loopIndex += numberMatch.Length - 1;

                        // the first item always just calcualtes a starting state, this doesnt have to be the first writen character, but it will be the first processed
                        if (currentAction.Equals(default(KeyValuePair<IComplexToken, bool>)))
                        {
                            int numAsInt = int.Parse(numberMatch.Value);
                            if (!psudoResult.ContainsKey(numAsInt))
                                break;
                            // Seeds a fresh token from the operand and sets the mode to intersect,
                            // so two operands with no operator between them are intersected.
                            currentAction = new(new ComplexToken().Merge(psudoResult[numAsInt], activeBook), true);
                            break;
                        }
                        int numAsIntB = int.Parse(numberMatch.Value);
                        if (!psudoResult.ContainsKey(numAsIntB))
                            break;
                        if (currentAction.Value) // intersect with
                        {
                            currentAction.Key.IntersectWith(psudoResult[numAsIntB], activeBook);
                            break;
                        }
                        currentAction.Key.MergeWith(psudoResult[numAsIntB], activeBook);//merge with
                        break;


                    // Unwinds a depth request
                    case ")":
                        if (depthStack.Count() <= 0)
                            break;
                        resolveDepth(ref currentAction, depthStack);

                        break;

                    // All following cases are for operators
                    case "|":
                        // Switches the mode for the next operand. It is ignored when there is no
                        // running result yet or when the mode already matches.
                        if (currentAction.Equals(default(KeyValuePair<IComplexToken, bool>)) || !currentAction.Value)
                            break;
                        currentAction = new KeyValuePair<IComplexToken, bool>(currentAction.Key, false);
                        break;
                    case "&":
                        if (currentAction.Equals(default(KeyValuePair<IComplexToken, bool>)) || currentAction.Value)
                            break;
                        currentAction = new KeyValuePair<IComplexToken, bool>(currentAction.Key, true);
                        break;
                    // Any other character, including "0" and spaces, ends the scan by moving
                    // loopIndex past the end.
                    default:
                        loopIndex = 2 + criteria.Length;
                        break;
                }

                loopIndex++;
            }
            // Groups still open when the scan ends are folded into their enclosing results one
            // level at a time.
            while (depthStack.Count != 0)
            {
                resolveDepth(ref currentAction, depthStack);
            }
            return results;
        }

        /// <summary>
        /// Combines a finished group with the pair popped from the stack, using that outer pair's
        /// mode, and the popped pair becomes the running result. For "(1)&amp;(2)": the first "("
        /// pushes nothing, 1 seeds A, and ")" and "&amp;" are ignored. The second "(" pushes A, 2
        /// seeds B, and the final ")" intersects A with B. An empty group leaves the popped pair
        /// unchanged.
        /// </summary>
        private void resolveDepth(ref KeyValuePair<IComplexToken, bool> currentAction, Stack<KeyValuePair<IComplexToken, bool>> depthStack)
        {
            KeyValuePair<IComplexToken, bool> componentAction = currentAction;
            currentAction = depthStack.Pop();
            if (!componentAction.Equals(default(KeyValuePair<IComplexToken, bool>)))
            {
                if (currentAction.Value) // intersect with
                {
                    currentAction.Key.IntersectWith(componentAction.Key, activeBook);
                    return;
                }
                currentAction.Key.MergeWith(componentAction.Key, activeBook);//merge with
            }
            return;
        }
    }
}
