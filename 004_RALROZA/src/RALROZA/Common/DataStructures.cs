using System.Text.Json.Serialization;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace RALROZA.Common
{

    /// <summary>
    /// Holds an index location & term information position in the user defined data that successfully navigates to that term or term inflection
    /// </summary>
    public class DDIPositionData
    {
        public int TermIndex { get; set; }
        public int TermCharacterIndex { get; set; }
        public DDIPositionData()
        {

        }
    }

 
    /// <summary>
    /// Describes one batch operation: the action, the target and anchor ids, the batch size and an
    /// optional query.
    /// </summary>
    [JsonSerializable(typeof(ObdevexBatch))]
    [System.Serializable]
    public class ObdevexBatch
    {


        public ObdevexAction Action { get; set; }
        public int TargetMainId { get; set; }
        public int AnchorMainId { get; set; }
        public int BatchSize { get; set; }
        public string Query { get; set; }

        /// <summary>
        /// Copies this batch's settings into a typed batch that carries the given nodes.
        /// </summary>
        public ObdevexBatch<R> Feed<R>(IEnumerable<R> nodes)
        {
            return new ObdevexBatch<R>(Action, TargetMainId, AnchorMainId, BatchSize, Query) { Nodes = nodes};
        }
        /// <summary>
        /// The default is an Insert with zero ids, zero size and an empty query.
        /// </summary>
        public ObdevexBatch() : this(ObdevexAction.Insert, 0, 0, 0)
        {
        }
    
        public ObdevexBatch(ObdevexAction action, int targetSpine, int anchorSpine, int batchSize, string query = "")
        {
            Action = action;
            TargetMainId = targetSpine;
            AnchorMainId = anchorSpine;
            BatchSize = batchSize;
            Query = query;
        }
    }
    /// <summary>
    /// A batch that also carries its payload nodes. Instances are built by Feed or by the
    /// constructors below.
    /// </summary>
    public class ObdevexBatch<T> : ObdevexBatch
    {
        public IEnumerable<T> Nodes { get; set; }

        public ObdevexBatch() : this(ObdevexAction.Insert, 0, 0, 0)
        {
        }
        public ObdevexBatch(ObdevexAction action, int targetSpine, int anchorSpine, int batchSize, string query = "" ) : base(action,targetSpine, anchorSpine,batchSize, query)
        {
        }
    }
    public class ObdevexMessage
    {
        public IEnumerable<ObdevexBatch> Batches;
    }

    
    /// <summary>
    /// An empty key list. Every index reads as null, and assignments are discarded.
    /// </summary>
    public class FKeyListEmpty : IFKeyList
    {
        public IFKey? this[int index] { get => null; set {; } }
        public FKeyListEmpty() { }
    }

    /// <summary>
    /// Container for user data and the endpoint in the collection the data is referencing
    /// </summary>
    public class UserContentDataTableRef : IUserContentDataTableRef
    {
        /// <summary>
        /// The data that is requested to or from the reference object
        /// </summary>
        public IUserContentData? Data { get; set; }
        /// <summary>
        /// The ref of the item that relates to the source data in some way
        /// </summary>
        public TableRef TableRef { get; set; }
        /// <summary>
        /// The default holds no data and TableRef 0.
        /// </summary>
        public UserContentDataTableRef() : this(null, 0) { }
        /// <summary>
        /// Copies both fields from another reference.
        /// </summary>
        public UserContentDataTableRef(IUserContentDataTableRef reference) : this(reference.Data, reference.TableRef) { }
        public UserContentDataTableRef(IUserContentData? data, TableRef tableRef)
        {
            Data = data;
            TableRef = tableRef;
        }
    }

    /// <summary>
    /// A data structure that references a position within a table
    /// </summary>
    public class UserContentRef : IUserContentRef
    {
        /// <summary>
        /// The index in the data collection
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// The table the index refers to
        /// </summary>
        public TableRef TableRef { get; set; }
        /// <summary>
        /// The default is index 0 in TableRef 0.
        /// </summary>
        public UserContentRef() : this(0, 0) { }
        public UserContentRef(IUserContentRef reference) : this(reference.Index, reference.TableRef) { }
        public UserContentRef(int index, TableRef tableRef)
        {
            Index = index;
            TableRef = tableRef;
        }
    }
    /// <summary>
    /// Container for a row identifier and a source reference for where that user content came from
    /// </summary>
    public class UserContentRowUIDTableRef : IUserContentRowUIDTableRef
    {
        /// <summary>
        /// The identifier of the row
        /// </summary>
        public string RowUID { get; set; }
        /// <summary>
        /// The table where the data was derived from
        /// </summary>
        public TableRef TableRef { get; set; }
        /// <summary>
        /// The default is an empty row id and TableRef 0.
        /// </summary>
        public UserContentRowUIDTableRef() : this(string.Empty, 0) { }
        public UserContentRowUIDTableRef(IUserContentRowUIDTableRef reference) : this(reference.RowUID, reference.TableRef) { }
        public UserContentRowUIDTableRef(string rowUID, TableRef tableRef)
        {
            RowUID = rowUID;
            TableRef = tableRef;
        }
    }




}
