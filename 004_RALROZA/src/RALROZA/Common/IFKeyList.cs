/*
 * An IFKey names a row by table reference and row UID; IFKeyList indexes such keys by position.
 */
namespace RALROZA.Common;

public interface IFKey {
    TableRef TableReference { get; set; }
    string RowUID { get; set; }

}

public interface IFKeyList {
    IFKey this[int index] { get; set; }
}
