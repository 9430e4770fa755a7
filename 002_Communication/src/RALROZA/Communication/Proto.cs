/*
 * Defines protobuf-net transport classes for the model interfaces, each filled by a constructor
 * that copies from an interface instance. DateTime values are not serialized directly: string
 * members convert them through Utils into a fixed invariant text format. Each class exposes a
 * StitchingInstruction list of foreign keys. Most classes return one shared empty list.
 * AnnotationRangeData returns a one-entry list whose key reads and writes its own AnnoRowUID.
 * Utils.Transform walks an object graph marked with ComTransformAttribute and lets property
 * attributes such as DateTimeKind rewrite values in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RALROZA.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using RALROZA.Model;
using Communication.DTO;

namespace RALROZA.Communication;

[ProtoContract()]
public class AnnotationData : IAnnotationData
{
    [ProtoMember(1)]
    public int Id
    {
        get;set;
    }
    [ProtoMember(2)]
    public string Note
    {
        get; set;
    }
    /// <summary>
    /// LastUpdate reaches the wire only through this string. The format keeps four
    /// fractional-second digits and no kind, so ticks below 100 microseconds are dropped and the
    /// value read back has Kind Unspecified.
    /// </summary>
    [ProtoMember(3)]
    public string LastUpdateString
    {
        get
        {
            return Utils.ToDateString(LastUpdate);
        }
        set
        {
            LastUpdate = Utils.FromDateString(value);
        }
    }

    public DateTime LastUpdate {get; set;}

    [ProtoMember(4)]
    public int AnnotationTypeId
    {
        get; set;
    }
    [ProtoMember(5)]
    public string RowUID
    {
        get; set;
    }

    /// <summary>
    /// Static, so every instance returns the same empty list.
    /// </summary>
    private static IFKeyList stitchingInstruction = new FKeyListEmpty ();
    public IFKeyList StitchingInstruction
    {
        get
        {
            return stitchingInstruction;
        }
    }


    [ProtoMember(6)]
    public string AnnotationTypeRowUID
    {
        get;
        set;
    }

    /// <summary>
    /// Reachable only from inside the class or through reflection. Other code builds instances from
    /// an IAnnotationData.
    /// </summary>
    private AnnotationData() {}

    public AnnotationData(IAnnotationData data)
    {
        Id = data.Id;
        Note = data.Note;
        LastUpdate = data.LastUpdate;
        AnnotationTypeId = data.AnnotationTypeId;
        AnnotationTypeRowUID = data.AnnotationTypeRowUID;
        RowUID = data.RowUID;
    }
}
[ProtoContract()]
public class AnnotationRangeData : RangeData, IAnnotationRangeData
{
    /// <summary>
    /// protobuf-net keeps a subtype's members in its own message, nested under tag 5 of RangeData
    /// through ProtoInclude. Tags 5–9 here therefore do not clash with RangeData's 1–4.
    /// </summary>
    [ProtoMember(5)]
    public int Id
    {
        get; set; 
    }
    [ProtoMember(6)]
    public int AnnoId { get; set; }
    [ProtoMember(7)]
    public int DocId { get; set; }
    [ProtoMember(8)]
    public string RowUID { get; set; }
    
    /// <summary>
    /// A one-entry foreign-key list whose single key links this range to its annotation through
    /// AnnoRowUID.
    /// </summary>
    private class StitchingInfo : IFKeyList
    {
        
        
        public IFKey this[int index]
        {
            get {
                // Only index 0 yields the key. Any other index, negative included, returns null
                // instead of throwing.
                if(index >= 0 && FKeyArray.Length > index) return this.FKeyArray[index];
                else return null;
            }
            set
            {
                throw new NotImplementedException("SetValue in IFKey");
            }
        }
    
        IFKey[] FKeyArray;
        
        public StitchingInfo(IAnnotationRangeData data)
        {
            FKeyArray = new IFKey[1];
            FKeyArray[0] = new AnnotationRangeFKeyOne(data);
            
        }
    }

    /// <summary>
    /// Only the copying constructor sets this field. An instance made with the parameterless
    /// constructor returns null here.
    /// </summary>
    private IFKeyList stitchingInstruction;
    public IFKeyList StitchingInstruction
    {
        get
        {
            return stitchingInstruction;
        }
    }
    [ProtoMember(9)]
    public string AnnoRowUID
    {
        get; set;
    }

    private AnnotationRangeData() {}

    public AnnotationRangeData(IAnnotationRangeData data) : base(data)
    {
        Id = data.Id;
        AnnoId = data.AnnoId;
        DocId = data.DocId;
        RowUID = data.RowUID;
        AnnoRowUID = data.AnnoRowUID;
        // Passes this and not data, so the key reads and writes this copy's AnnoRowUID. Any later
        // change to AnnoRowUID shows through the key.
        stitchingInstruction = new StitchingInfo(this);
    }
}
/// <summary>
/// Holds a reference rather than a copy. RowUID goes straight through to AnnoRowUID, TableReference
/// is always None, and assigning TableReference throws.
/// </summary>
public class AnnotationRangeFKeyOne : IFKey {
    public TableRef TableReference { get { return TableRef.None; } set { throw new NotImplementedException("IFKey does not allow TableRef to be changed"); } }
    public string RowUID { get { return FKeyData.AnnoRowUID; } set { FKeyData.AnnoRowUID = value; } }
    IAnnotationRangeData FKeyData;
    

    
    public AnnotationRangeFKeyOne(IAnnotationRangeData fKeyData)
    {
        FKeyData = fKeyData;
    }
}


[ProtoContract()]
public class AnnotationTypeData : IntValuePairData, IAnnotationTypeData
{
    /// <summary>
    /// These overrides of the base's abstract members are what the base constructor writes to when
    /// it copies Id and Value.
    /// </summary>
    [ProtoMember(1)]
    public override int Id { get; set; }
    [ProtoMember(2)]
    public override string Value {get;set;}
    [ProtoMember(3)]
    public int UserId {get;set;}
    [ProtoMember(4)]
    public string Color {get;set;}
    [ProtoMember(5)]
    public string LastUpdateString
    {
        get
        {
            return Utils.ToDateString(LastUpdate);
        }
        set
        {
            LastUpdate = Utils.FromDateString(value);
        }
    }

	public DateTime LastUpdate { get; set; }
	[ProtoMember(6)]
	public string RowUID { get; set; }

    /// <summary>
    /// One empty list, shared by every instance.
    /// </summary>
    private static IFKeyList stitchingInstruction = new FKeyListEmpty();
    public IFKeyList StitchingInstruction
    {
        get
        {
            return stitchingInstruction;
        }
    }

    private AnnotationTypeData() {}
    /// <summary>
    /// The base copies Id and Value.
    /// </summary>
    public AnnotationTypeData(IAnnotationTypeData data) : base(data)
    {
        UserId = data.UserId;
        Color = data.Color;
        LastUpdate = data.LastUpdate;
        RowUID = data.RowUID;
    }
}

[ProtoContract()]
public class ExternalHistoryWebsiteData : IExternalHistoryWebsiteData
{
    [ProtoMember(1)]
    public int Id
    {
        get; set; 
    }
    [ProtoMember(2)]
    public string Path
    {
        get; set;
    }
    [ProtoMember(3)]
    public string RowUID
    {
        get;set;
    }

    private static IFKeyList stitchingInstruction = new FKeyListEmpty();
    public IFKeyList StitchingInstruction
    {
        get
        {
            return stitchingInstruction;
        }
    }
    
    /// <summary>
    /// Uses the same text round trip as the other date strings, so sub-100-microsecond precision
    /// and the kind are lost.
    /// </summary>
    [ProtoMember(4)]
    public string VirtualCreationDate
    {
        get
        {
            return Utils.ToDateString(CreationDate);
        }
        set
        {
            this.CreationDate = Utils.FromDateString(value);
        }
    }

    public DateTime CreationDate { get; set; }

    /// <summary>
    /// Unlike the annotation classes, this class has a public parameterless constructor.
    /// </summary>
    public ExternalHistoryWebsiteData() {}
    
    public ExternalHistoryWebsiteData(IExternalHistoryWebsiteData data)
    {
        Id = data.Id;
        Path = data.Path;
        RowUID = data.RowUID;
        CreationDate = data.CreationDate;
    }
}

/// <summary>
/// This class has no RowUID, no stitching list and no copying constructor, only the implicit
/// parameterless one.
/// </summary>
[ProtoContract]
public class HistoryItemData : IHistoryItemData
{
    [ProtoMember(1)]
    public int Id
    {
        get; set;
    }
    [ProtoMember(2)]
    public int ObjectId
    {
        get; set;
    }
    [ProtoMember(3)]
    public int HistoryItemType
    {
        get; set;
    }
    [ProtoMember(4)]
    public string CreationDateString
    {
        get
        {
            return Utils.ToDateString(CreationDate);
        }
        set
        {
            CreationDate = Utils.FromDateString(value);
        }
    }

    public DateTime CreationDate
    {
        get; set;
    }
}
[ProtoContract]
public class NavigationItemData : INavigationItemData
{
    [ProtoMember(1)]
    public int Id
    {
        get; set;
    }
    [ProtoMember(2)]
    public int NavigationType
    {
        get; set;
    }
    [ProtoMember(3)]
    public int HeadId
    {
        get; set;
    }
    [ProtoMember(4)]
    public string RowUID
    {
        get; set;
    }

    private static IFKeyList stitchingInstruction = new FKeyListEmpty();
    public IFKeyList StitchingInstruction
    {
        get
        {
            return stitchingInstruction;
        }
    }
    [ProtoMember(5)]
    public string CreationDateString
    {
        get
        {
            return Utils.ToDateString(CreationDate);
        }
        set
        {
            CreationDate = Utils.FromDateString(value);
        }
    }

    public DateTime CreationDate {get;set;}

    public NavigationItemData() {}

    /// <summary>
    /// Copies CreationDate as a DateTime. Its string form is produced on demand when serialized.
    /// </summary>
    public NavigationItemData(INavigationItemData data)
    {
        Id = data.Id;
        HeadId = data.HeadId;
        NavigationType = data.NavigationType;
        RowUID = data.RowUID;
        CreationDate = data.CreationDate;
    }
}

[ProtoContract]
public class ResourceHistoryItemData : IResourceHistoryItemData
{
    [ProtoMember(1)]
    public int Id
    {
        get; set;
    }
    [ProtoMember(2)]
    public int ResourceId
    {
        get; set;
    }
    [ProtoMember(3)]
    public string RowUID
    {
        get; set;
    }

    private static IFKeyList stitchingInstruction = new FKeyListEmpty();
    public IFKeyList StitchingInstruction
    {
        get
        {
            return stitchingInstruction;
        }
    }
    /// <summary>
    /// Tag 4 is not assigned in this class. Tags must stay as they are to read data already
    /// written.
    /// </summary>
    [ProtoMember(5)]
    public string CreationDateString
    {
        get
        {
            return Utils.ToDateString(CreationDate);
        }
        set
        {
            CreationDate = Utils.FromDateString(value);
        }
    }

    public DateTime CreationDate
    {
        get; set;
    }

    public ResourceHistoryItemData() {}

    public ResourceHistoryItemData(IResourceHistoryItemData data)
    {
        Id = data.Id;
        ResourceId = data.ResourceId;
        RowUID = data.RowUID;
        CreationDate = data.CreationDate;
    }
}

[ProtoContract()]
public class SearchItemData : ISearchItemData
{
    [ProtoMember(1)]
    public int Id
    {
		get; set;
    }
    [ProtoMember(2)]
    public string Value
    {
        get; set;
    }
    [ProtoMember(3)]
    public string RowUID
    {
        get;set;
    }

    private static IFKeyList stitchingInstruction = new FKeyListEmpty();
    public IFKeyList StitchingInstruction
    {
        get
        {
            return stitchingInstruction;
        }
    }
    
    [ProtoMember(4)]
    public string CreationDateString
    {
        get
        {
            return Utils.ToDateString(CreationDate);
        }
        set
        {
            CreationDate = Utils.FromDateString(value);
        }
    }

    public DateTime CreationDate { get; set; }

	public SearchItemData() {}
    
    public SearchItemData(ISearchItemData data)
    {
        Id = data.Id;
        Value = data.Value;
        RowUID = data.RowUID;
        CreationDate = data.CreationDate;
    }
}

/// <summary>
/// The constructor writes through the abstract properties, so the values land in the derived
/// class's overrides.
/// </summary>
[ProtoContract]
public abstract class IntValuePairData : IIntValuePairData
{
	[ProtoMember(1)]
	public abstract int Id
	{
		get; set;
	}
    [ProtoMember(2)]
    public abstract string Value
    {
        get; set;
    }

	public IntValuePairData() { }

	public IntValuePairData(IIntValuePairData data)
	{
		Id = data.Id;
		Value = data.Value;
	}
}

/// <summary>
/// Bundles a subscription manifest, a login response, file keys, community data and book manifests
/// as one protobuf message. The constructor starts the three lists empty, so items can be added
/// without null checks. Manifest and UserPackage stay null until they are assigned.
/// </summary>
[ProtoContract]
public class OfflinePackage
{
	[ProtoMember(1)]
	public RequSubscribedR Manifest { get; set; }
	[ProtoMember(2)]
	public ProvLoginResponse UserPackage { get; set; }
    [ProtoMember(3)]
    public List<RequFileR> KeyEntries { get; set; }
    [ProtoMember(4)]
    public List<CommunityPackage> CommunityItems { get; set; }
    [ProtoMember(5)]
    public List<BookManifest> BookManifest { get; set; }

    public OfflinePackage()
    {
        KeyEntries = new List<RequFileR>();
        CommunityItems = new List<CommunityPackage>();
        BookManifest = new List<BookManifest>();
    }
}

/// <summary>
/// Pairs a version identifier with a title identifier.
/// </summary>
[ProtoContract]
public class BookManifest
{
    [ProtoMember(1)]
    public Guid VersionRef { get; set; }
    [ProtoMember(2)]
    public Guid TitleRef { get; set; }
}

[ProtoContract]
public class CommunityPackage
{
	[ProtoMember(1)]
	public Guid TitleRef { get; set; }
	[ProtoMember(2)]
	public PutUserFormsDownloadResponse Submissions { get; set; }
	[ProtoMember(3)]
	public List<UserFormSubmissionAttachment> AttachmentResponses { get; set; }

    /// <summary>
    /// AttachmentResponses starts empty. Submissions stays null until it is set.
    /// </summary>
    public CommunityPackage()
    {
        AttachmentResponses = new List<UserFormSubmissionAttachment>();
    }
}

/// <summary>
/// A span from a start term and character to an end term and character. ProtoInclude(5) lets an
/// AnnotationRangeData travel where a RangeData is declared.
/// </summary>
[ProtoContract()]
[ProtoInclude(5, typeof(AnnotationRangeData))]
public class RangeData : IRangeData
{
    [ProtoMember(1)]
    public int StartTermIndex { get; set; }
    [ProtoMember(2)]
    public int StartCharacterIndex { get; set; }
    [ProtoMember(3)]
    public int EndTermIndex { get; set; }
    [ProtoMember(4)]
    public int EndCharacterIndex { get; set; }

    public RangeData() {}

    public RangeData(IRangeData data)
    {
        EndCharacterIndex = data.EndCharacterIndex;
        EndTermIndex = data.EndTermIndex;
        StartCharacterIndex = data.StartCharacterIndex;
        StartTermIndex = data.StartTermIndex;
    }
}

[ProtoContract()]
public class TitleActivity : ITitleActivity
{
	public TitleActivity() { }
	[ProtoMember(1)]
	public Guid TitleRef { get; set; }
	/// <summary>
	/// _Activity is the list that is actually serialized. Activity is an interface view over it.
	/// </summary>
	[ProtoMember(2)]
	public List<TitleUse> _Activity { get; set; } = new List<TitleUse>();
	public IEnumerable<ITitleUse> Activity {
		get {
			return _Activity.OfType<ITitleUse>();
		}
		// Keeps only elements whose runtime type is TitleUse. For example, three items where one
		// is another ITitleUse implementation leave two. Null gives an empty list.
		set {
			if(value == null) _Activity = new List<TitleUse>();
			else _Activity = value.OfType<TitleUse>().ToList();
		}
	}
	public TitleActivity(Guid titleRef, IEnumerable<ITitleUse> titleActivity)
	{
		Activity = titleActivity;
		TitleRef = titleRef;
	}
}

[ProtoContract()]
public class TitleUse : ITitleUse
{
    public TitleUse()
    {
        // A TitleUse made with this constructor starts at the current UTC time, with zero minutes
        // and an empty address.
        StartTime = DateTime.UtcNow;
        DurationMinutes = 0;
        IPAddr = String.Empty;
    }
    public TitleUse(DateTime startTime, int durationMinutes, string ipAddr)
    {
        StartTime = startTime;
        DurationMinutes = durationMinutes;
        IPAddr = ipAddr;
    }
	[ProtoMember(1)]
    public DateTime StartTime { get; set; }
	[ProtoMember(2)]
    public int DurationMinutes { get; set; }
	[ProtoMember(3)]
    public string IPAddr { get;set;}
}

[ProtoContract()]
public class UCDataRow : IUCDataRow
{
	[ProtoMember(1)]
    public Guid RowReference
    {
        get;set;
    }
	[ProtoMember(2)]
    public byte[] Data
    {
        get;set;
    }
    /// <summary>
    /// Starts with Guid.Empty and null Data.
    /// </summary>
    public UCDataRow()
    {
        RowReference = Guid.Empty;
        Data = null;
    }
    public UCDataRow(Guid rowReference, byte[] data)
    {
        RowReference = rowReference;
        Data = data;
    }
    
}

[ProtoContract()]
public class UCTableRows : IUCTableRows
{
    [ProtoMember(1)]
    public TableRef TableReference { get; set;}
    [ProtoMember(2)]
    public List<UCDataRow> TransportRows { get; set; }
    public IEnumerable<IUCDataRow> Rows
    {
        get
        {
            return TransportRows.OfType<IUCDataRow>();
        }
        set
        {
            // Filters the same way as TitleActivity.Activity: null gives an empty list, and any
            // element that is not a concrete UCDataRow is dropped.
            if(value == null) TransportRows = new List<UCDataRow>();
            else TransportRows = value.OfType<UCDataRow>().ToList();
        }
    }
    public UCTableRows()
    {
        TransportRows = new List<UCDataRow>();
    }
    public UCTableRows(TableRef tableReference, IEnumerable<IUCDataRow> rows)
    {
        TableReference = tableReference;
        Rows = rows;
    }
}
public class Utils
{
    public static string ToDateString(DateTime dt)
    {
        // Produces the text with invariant culture, four fractional digits and no time-zone
        // marker.
        return dt.ToString("yyyy-MM-dd HH:mm:ss.ffff", DateTimeFormatInfo.InvariantInfo);
    }
    public static DateTime FromDateString(string s){
        // Null or empty text gives DateTime.MinValue. Any other text that does not match the exact
        // format makes ParseExact throw FormatException.
        if(String.IsNullOrEmpty(s)) return DateTime.MinValue;
        return DateTime.ParseExact(s, "yyyy-MM-dd HH:mm:ss.ffff", DateTimeFormatInfo.InvariantInfo);
    }

    /// <summary>
    /// A null target is returned unchanged. Otherwise the graph is rewritten in place, and the same
    /// object is returned cast to T.
    /// </summary>
    public static T Transform<T>(T target)
    {
        if(target == null) return target;
        return (T)ComTransformAttribute.ApplyTo(target);
    }
}

[AttributeUsage(AttributeTargets.Class)]
internal class ComTransformAttribute : Attribute
{
    /// <summary>
    /// Visits every public property of target and recurses into collections. parent is the object
    /// that led here, and is null at the root.
    /// </summary>
    public void TransformStep(object target, object parent)
    {
        // Stops an object that contains itself from recursing straight back into itself.
        if(target == parent) return;
        // A type that neither carries the attribute nor inherits it is left untouched, together
        // with everything below it.
        if(target.GetType().GetCustomAttributes(typeof(ComTransformAttribute), true).Length <= 0) return;
        foreach (PropertyInfo t in target.GetType().GetProperties())
        {
            // string is excluded because it is an IEnumerable of char. Arrays and lists recurse
            // into each element. An element type without the attribute returns at the check above.
            if (t.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(t.PropertyType))
            {
                foreach(var o in (IEnumerable)t.GetValue(target, null))
                {
                    TransformStep(o, target);
                }
            }
            else
            {
                // Property-level attributes such as DateTimeKind get the owning object and the
                // PropertyInfo, and rewrite that property on target.
                foreach(object o in t.GetCustomAttributes(true))
                {
                    if(o is IComTransformProperty) ((IComTransformProperty)o).TransformStep(target, t);
                }
                // Class-level attributes on the property's declared type receive the property's
                // current value, with target as its parent.
                foreach(object o in t.PropertyType.GetCustomAttributes(true))
                {
                    if(o is IComTransformClass) ((IComTransformClass)o).TransformStep(t.GetValue(target, null), target);
                }
            }
        }
    }

    /// <summary>
    /// Runs one pass for each ComTransformAttribute found on the type, including inherited ones. It
    /// mutates target and returns the same reference.
    /// </summary>
    public static object ApplyTo(object target)
    {
        foreach(var o in target.GetType().GetCustomAttributes(typeof(ComTransformAttribute), true))
        {
            ComTransformAttribute cta = (ComTransformAttribute)o;
            cta.TransformStep(target, null);
        }
        return target;
    }
}

[AttributeUsage(AttributeTargets.Property)]
internal class DateTimeKindAttribute : Attribute, IComTransformProperty
{
    public DateTimeKind Kind { get; private set; }
    public DateTimeKindAttribute(DateTimeKind kind)
    {
        Kind = kind;
    }
    public void TransformStep(object target, PropertyInfo targetProperty)
    {
        // Only properties declared exactly as DateTime are touched. A DateTime? property has a
        // different type and is skipped.
        if(targetProperty.PropertyType == typeof(DateTime))
        {
            DateTime w = (DateTime) targetProperty.GetValue(target, null);
            if(w.Kind != Kind)
            {
                // Relabels the value without converting it: the ticks stay the same. For example,
                // an Unspecified 12:00 value from FromDateString marked Utc still reads 12:00, now
                // as UTC.
                targetProperty.SetValue(target, new DateTime(w.Ticks, Kind), null);
            }
        }
    }
}
