/*
 * Favourite record tying a string value to a document id, with YDocHeight and YOffset integers and
 * a LastUpdate timestamp.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface IFavouriteData : IData {
    int Id { get; set; }
    string Value { get; set; }
    int DocumentId { get; set; }
    int YDocHeight { get; set; }
    int YOffset { get; set; }
    DateTime LastUpdate { get; set; }

}
