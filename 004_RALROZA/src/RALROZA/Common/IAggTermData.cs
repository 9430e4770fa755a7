/*
 * Data form of an aggregated term: an int-value pair with head ids held as bytes, not a set.
 */
namespace RALROZA.Common
{
    public interface IAggTermData : IIntValuePairData
    {        
        byte[] HeadIdsValue { get; set; }
    }
}
