/*
 * Pairs an error message with the parameter it concerns.
 */
namespace RALROZA.Interfaces
{
    public interface IError
    {
        string Parameter { get; set; }
        string Message { get; set; }
    }
}
