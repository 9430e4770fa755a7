namespace RALROZA.Common
{
    /// <summary>
    /// A saved search of the user's history: the query text under an id, with its creation time.
    /// </summary>
    public interface ISearchItemData : IIntValuePairData, IUserContentData, IHistoryData
    {
    }
}
