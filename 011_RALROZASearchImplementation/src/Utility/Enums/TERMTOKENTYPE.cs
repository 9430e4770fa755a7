namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Operand kinds of terms in a pre-processed query group, in the same 64-bit space as
    /// TOKENTYPE.
    /// </summary>
    public enum TERMTOKENTYPE : long
    {
        Phrase = 1L << 32,
    }
}
