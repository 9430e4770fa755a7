namespace RALROZA.Common
{
    /// <summary>
    /// Id is the term's own identity, kept apart from any database row id.
    /// </summary>
    public interface ICommonTerm : IBasicModel, IIntValuePair
    {
        //     Term ID. Must be unique for each ICommonTerm. Do not translate into
        //     database row ID.

        int Id { get; set; }
    }
}
