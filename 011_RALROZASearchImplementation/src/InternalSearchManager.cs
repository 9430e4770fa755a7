/*
 * Declares the contract a search manager offers the parse routines: the raw and formatted token
 * lists, the book, logger, range id and term subset. The delegate is the shared signature of
 * routines that advance the token index and report the active term by reference.
 */
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Search.Implementation;
using RALROZA.Search.Interfaces;
using RALROZA.Utility.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;



namespace RALROZA.Search.Implementation
{
    internal delegate void ParseComplex(IInternalSearchManager manager, ref int queryTokenCTR, ref List<IQueryToken> activeTerm);
    internal interface IInternalSearchManager
    {
        List<ComplexToken> formattedTokens { get; set; }
        List<IQueryToken> rawTokens { get; set; }
        IBookClass Book { get; }
        ILogManager Logger { get; }
        int RangeId { get; }
        HashSet<int> TermSubset { get; set; }

        Tuple<IComplexToken, IComplexToken> ProcessParseEngine(HashSet<int> filterSet, CancellationToken cancelToken);
    }
}
