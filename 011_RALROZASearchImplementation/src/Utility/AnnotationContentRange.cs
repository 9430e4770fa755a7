using RALROZA.Common;

namespace RALROZA.Utility
{
    /// <summary>
    /// A content range of an annotation within one document.
    /// </summary>
    public class AnnotationContentRange : ContentRange
    {
        public int DocId { get; set; }

        public override object Clone()
        {
            return new AnnotationContentRange { DocId = DocId, Start = Start?.Clone(), End = End?.Clone() };
        }
    }
}
