namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Operand kinds of fielded tokens in a pre-processed query group, in the same 64-bit space
    /// as TOKENTYPE.
    /// </summary>
    public enum INTERNALFIELDTOKENTYPE : long
    {
        Toc = 1L << 58,
        Annotations = 1L << 59,
        AnnotationsAndNotes = 1L << 60,
        Notes = 1L << 61,
        Community = 1L << 62,
    }
}
