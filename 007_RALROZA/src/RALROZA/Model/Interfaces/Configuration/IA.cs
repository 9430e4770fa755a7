/*
 * Declares a settable pair made of an int a and a string b.
 */
namespace RALROZA.Model.Interfaces.Configuration
{
    public interface IA
    {
        int a { get; set; }
        string b { get; set; }
    }
}
