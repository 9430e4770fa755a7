/*
 * Provides WebClient subclasses whose requests time out after either 20 minutes or 30 seconds. It
 * also adds extension methods that send and receive protobuf-net messages. UploadProto serializes
 * the object by its runtime type into a byte array and posts it with UploadData. The generic
 * UploadProto then reads the response body back as T. DownloadProto fetches an address and
 * deserializes the bytes as T.
 */
using System;
using System.IO;
using System.Net;
using ProtoBuf;

namespace RALROZA.Communication;

internal class PatientWebClient : WebClient {
    protected override WebRequest GetWebRequest(Uri uri) {
        var w = base.GetWebRequest(uri);
        // 1,200,000 milliseconds is 20 minutes, for long transfers.
        w.Timeout = 1200000;
        return w;
    }
}

internal class ImpatientWebClient : WebClient {
    protected override WebRequest GetWebRequest(Uri uri) {
        var w = base.GetWebRequest(uri);
        // 30,000 milliseconds is 30 seconds.
        w.Timeout = 30000;
        return w;
    }
}
// ReSharper disable once InconsistentNaming
public static class ProtoWebClient
{
    public static RALROZA.Common.ILogManager logger;
    /// <summary>
    /// NonGeneric serialization uses the object's runtime type, so obj can be declared as object.
    /// Any response body is discarded.
    /// </summary>
    public static void UploadProto(this WebClient client, string address, object obj)
    {
        byte[] serializedBytes;
        using (var ms = new MemoryStream())
        {
            Serializer.NonGeneric.Serialize(ms, obj);
            serializedBytes = ms.ToArray();
        }
        
        client.UploadData(address, serializedBytes);
        serializedBytes = null;
    }
    
    public static T UploadProto<T>(this WebClient client, string address, object obj)
    {
        byte[] serializedBytes;
        using (var ms = new MemoryStream())
        {
            Serializer.NonGeneric.Serialize(ms, obj);
            serializedBytes = ms.ToArray();
        }
        
        using (var msu = new MemoryStream(client.UploadData(address, serializedBytes)))
        {
        
            // The whole response is held in memory before it is deserialized.
            return Serializer.Deserialize<T>(msu);
        }
    }
    
    public static T DownloadProto<T>(this WebClient client, string address)
    {
        // DownloadData buffers the full body, and that buffer is then read as a T message.
        using (var ms = new MemoryStream(client.DownloadData(address)))
        {
            return Serializer.Deserialize<T>(ms);
        }
    }
}
