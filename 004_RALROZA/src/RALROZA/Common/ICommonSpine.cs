/*
 * Spine entry: a basic model that points at a document by int.
 */
namespace RALROZA.Common
{ 
    public interface ICommonSpine : IBasicModel
    {
        int Document { get; set; }
    }
}
