/*
 * Holds the list of TablShel entries that RowSerializer stores for the TableShells table. Protobuf
 * writes the private _Infos field directly. Infos exposes that list as ITableShell, and its setter
 * keeps only TablShel items, while Add appends one new entry.
 */
using System.Text;
using RALROZA.Common;
using ProtoBuf;
namespace RALROZA.Model
{
    [ProtoContract]
    public class TableShells : ITableShells
    {
        [ProtoMember(1)]
        private List<TablShel>? _Infos;

        public TableShells()
        {
            _Infos = new List<TablShel>();
        }
        public IEnumerable<ITableShell>? Infos
        {
            get { return _Infos?.OfType<ITableShell>(); }
            set
            {
                if (value == null)
                {
                    // A null value empties the existing list in place instead of replacing it.
                    _Infos.Clear();
                }
                else
                {
                    // OfType drops any item that is not a TablShel; for example, three items of
                    // which one is another ITableShell type leave two.
                    _Infos = value.OfType<TablShel>().ToList();
                }
            }
        }

        /// <summary>
        /// There is no check for an existing entry, so the same table can appear more than once.
        /// </summary>
        public void Add(TableRef table, int MaxValue)
        {
            _Infos.Add(new TablShel(table, MaxValue));
        }

        public void AppendToStringBuilder(StringBuilder sb)
        {
            throw new NotImplementedException();
        }
    }
}
