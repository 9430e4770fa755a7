namespace RALROZA.Common
{
    /// <summary>
    /// The common representation of a header in the database.
    /// </summary>
    public interface ICommonHeader : IBasicModel, IIntValuePair
    {        
        /// <summary>
        /// Parent gives the id of the enclosing header, building the table-of-contents tree.
        /// </summary>
        int Parent { get; set; }

        int ChildCount { get; set; }

        int Id { get; set; }

        /// <summary>
        /// HitCount and IsHit hold the results of the current search for this header.
        /// </summary>
        int HitCount { get; set; }

        bool IsHit { get; set; }
    }
}
