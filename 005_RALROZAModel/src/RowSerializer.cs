/*
 * Converts model rows to protobuf bytes and back, with a TableRef choosing the concrete type.
 * Serialize casts the IModel to that table's type, writes it into a MemoryStream and returns the
 * stream's bytes. Deserialize reads a byte array as the same type and returns it as IModel. Both
 * switches map the same TableRef values to the same types, so bytes round-trip only when the same
 * table is passed both times. The exception is the four PanCollection tables, which share one type
 * and can read each other's bytes. A table that is not listed gives null in either direction.
 */
using RALROZA.Common;
using System.IO;
namespace RALROZA.Model
{
    public class RowSerializer : IRowSerializer
    {
        /// <summary>
        /// The `as` cast in each case sets the compile-time type handed to ProtoBuf.Serializer, so
        /// the contract written is the table's, not the model's runtime type. A model whose runtime
        /// type does not match the table becomes null before it is serialized.
        /// </summary>
        public byte[] Serialize(TableRef table, IModel model)
        {
            // The stream is disposed when the block ends, including on the early null return;
            // ToArray copies the bytes out first, so the returned array stays valid afterwards.
            using (MemoryStream stream = new MemoryStream())
            {
                switch(table)
                {
                    case TableRef.Document:
                        ProtoBuf.Serializer.Serialize(stream, model as Document);
                        break;
                    case TableRef.Header:
                        ProtoBuf.Serializer.Serialize(stream, model as Header);
                        break;
                    case TableRef.AggTerm:
                        ProtoBuf.Serializer.Serialize(stream, model as AggTerm);
                        break;
                    case TableRef.Term:
                        ProtoBuf.Serializer.Serialize(stream, model as Term);
                        break;
                    case TableRef.FieldToTerm:
                        ProtoBuf.Serializer.Serialize(stream, model as FieldToTerm);
                        break;
                    case TableRef.Field:
                        ProtoBuf.Serializer.Serialize(stream, model as Field);
                        break;
                    case TableRef.Resource:
                        ProtoBuf.Serializer.Serialize(stream, model as Resource);
                        break;
                    case TableRef.MetaTitle:
                        ProtoBuf.Serializer.Serialize(stream, model as MetaTitle);
                        break;
                    // These four table values all store PanCollection, so a row written under one
                    // can be read back under any of the others.
                    case TableRef.PanCollection:
                    case TableRef.PanCollectionUser:
                    case TableRef.PanCollectionShared:
                    case TableRef.PanCollectionSystem:
                        ProtoBuf.Serializer.Serialize(stream, model as PanCollection);
                        break;
                    case TableRef.Spine:
                        ProtoBuf.Serializer.Serialize(stream, model as Spine);
                        break;
                    case TableRef.MetaDocument:
                        ProtoBuf.Serializer.Serialize(stream, model as MetaDocument);
                        break;
                    case TableRef.ResourceMeta:
                        ProtoBuf.Serializer.Serialize(stream, model as ResourceMeta);
                        break;
                    case TableRef.BookMeta:
                        ProtoBuf.Serializer.Serialize(stream, model as BookMeta);
                        break;
                    case TableRef.Annotation:
                        ProtoBuf.Serializer.Serialize(stream, model as Annotation);
                        break;
                    case TableRef.AnnotationRange:
                        ProtoBuf.Serializer.Serialize(stream, model as AnnotationRange);
                        break;
                    case TableRef.AnnotationType:
                        ProtoBuf.Serializer.Serialize(stream, model as AnnotationType);
                        break;
                    case TableRef.TitleDocIdRef:
                        ProtoBuf.Serializer.Serialize(stream, model as TitleDocIdRef);
                        break;
                    case TableRef.AnnotationTransport:
                        ProtoBuf.Serializer.Serialize(stream, model as AnnotationTransport);
                        break;
                    // TableShells keeps its entries in a private list field marked as proto member
                    // 1, and that list is what gets written here.
                    case TableRef.TableShells:
                        ProtoBuf.Serializer.Serialize(stream, model as TableShells);
                        break;
                    case TableRef.Favourite:
                        ProtoBuf.Serializer.Serialize(stream, model as Favourite);
                        break;
                    case TableRef.GenericHistoryItem:
                        ProtoBuf.Serializer.Serialize(stream, model as GenericHistoryItem);
                        break;
                    case TableRef.VersionMeta:
                        ProtoBuf.Serializer.Serialize(stream, model as VersionMeta);
                        break;
                    case TableRef.UpdateInstructionCollection:
                        ProtoBuf.Serializer.Serialize(stream, model as UpdateInstructionCollection);
                        break;
                    // Returning here skips ToArray, so an unsupported table yields null rather
                    // than an empty array, and callers need to check for null.
                    default:
                        return null;
                }
                // ToArray copies only the bytes written, not the stream's spare buffer capacity;
                // for example, a 12-byte message yields a 12-byte array.
                return stream.ToArray();
            }
        }
        /// <summary>
        /// Mirrors Serialize: the table decides which type the bytes are parsed as, and the result
        /// comes back through IModel for the caller to cast.
        /// </summary>
        public IModel Deserialize(TableRef table, byte[] model)
        {
            // The MemoryStream wraps the given array without copying it; a null array makes the
            // constructor throw ArgumentNullException before any table is checked.
            using (MemoryStream stream = new MemoryStream(model))
            {
                switch (table)
                {
                    case TableRef.Document:
                        return ProtoBuf.Serializer.Deserialize<Document>(stream);
                    case TableRef.Header:
                        return ProtoBuf.Serializer.Deserialize<Header>(stream);
                    case TableRef.AggTerm:
                        return ProtoBuf.Serializer.Deserialize<AggTerm>(stream);
                    case TableRef.Term:
                        return ProtoBuf.Serializer.Deserialize<Term>(stream);
                    case TableRef.FieldToTerm:
                        return ProtoBuf.Serializer.Deserialize<FieldToTerm>(stream);
                    case TableRef.Field:
                        return ProtoBuf.Serializer.Deserialize<Field>(stream);
                    case TableRef.Resource:
                        return ProtoBuf.Serializer.Deserialize<Resource>(stream);
                    case TableRef.MetaTitle:
                        return ProtoBuf.Serializer.Deserialize<MetaTitle>(stream);
                    case TableRef.PanCollection:
                    case TableRef.PanCollectionUser:
                    case TableRef.PanCollectionShared:
                    case TableRef.PanCollectionSystem:
                        // Whichever of the four PanCollection tables is given, the result is a
                        // PanCollection.
                        return ProtoBuf.Serializer.Deserialize<PanCollection>(stream);
                    case TableRef.Spine:
                        return ProtoBuf.Serializer.Deserialize<Spine>(stream);
                    case TableRef.MetaDocument:
                        return ProtoBuf.Serializer.Deserialize<MetaDocument>(stream);
                    case TableRef.ResourceMeta:
                        return ProtoBuf.Serializer.Deserialize<ResourceMeta>(stream);
                    case TableRef.BookMeta:
                        return ProtoBuf.Serializer.Deserialize<BookMeta>(stream);
                    case TableRef.Annotation:
                        return ProtoBuf.Serializer.Deserialize<Annotation>(stream);
                    case TableRef.AnnotationRange:
                        return ProtoBuf.Serializer.Deserialize<AnnotationRange>(stream);
                    case TableRef.AnnotationType:
                        return ProtoBuf.Serializer.Deserialize<AnnotationType>(stream);
                    case TableRef.TitleDocIdRef:
                        return ProtoBuf.Serializer.Deserialize<TitleDocIdRef>(stream);
                    case TableRef.AnnotationTransport:
                        return ProtoBuf.Serializer.Deserialize<AnnotationTransport>(stream);
                    case TableRef.TableShells:
                        return ProtoBuf.Serializer.Deserialize<TableShells>(stream);
                    case TableRef.Favourite:
                        return ProtoBuf.Serializer.Deserialize<Favourite>(stream);
                    case TableRef.GenericHistoryItem:
                        return ProtoBuf.Serializer.Deserialize<GenericHistoryItem>(stream);
                    case TableRef.VersionMeta:
                        return ProtoBuf.Serializer.Deserialize<VersionMeta>(stream);
                    case TableRef.UpdateInstructionCollection:
                        return ProtoBuf.Serializer.Deserialize<UpdateInstructionCollection>(stream);
                    // Unlisted tables return null without reading the stream, so a wrong TableRef
                    // shows up as null, not as an exception.
                    default:
                        return null;
                }
            }
        }
    }
}
