/*
 * User record: an int-value pair plus the ASaltedPassword string.
 */
namespace RALROZA.Common
{
    public interface ICommonUser : IIntValuePair
    {
        string ASaltedPassword { get; set; }
    }
}
