/*
 * A note-to-document link that also carries int content, with paired Encode and Decode methods.
 */
namespace RALROZA.Model.Interfaces.MetaUserContent
{
    public interface IMetaNote : INoteToDoc
    {
        int[] Content { get; set; }
        void Decode();
        void Encode();
    }
}
