/*
 * Declares the setting enums, small interfaces and delegates used by the Json.NET serializer,
 * spread across its core, Converters, Linq, ObservableSupport, Schema, Serialization and Utilities
 * namespaces. The enums select serializer behaviour such as formatting, null and default value
 * handling, reference preservation and type name output. The interfaces expose line info, contract
 * resolution, member value access and wrapped collections. Three enums carry [Flags], so their
 * values may be combined with bitwise OR.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Newtonsoft.Json
{
    public enum ConstructorHandling
    {
        Default,
        AllowNonPublicDefaultConstructor
    }
    /// <summary>
    /// Values run from 0 to 3 implicitly, so Include is 0 and IgnoreAndPopulate equals Ignore |
    /// Populate (1 | 2 = 3).
    /// </summary>
    [Flags]
    public enum DefaultValueHandling
    {
        Include,
        Ignore,
        Populate,
        IgnoreAndPopulate
    }
    public enum Formatting
    {
        None,
        Indented
    }
    public interface IJsonLineInfo
    {
        int LineNumber
        {
            get;
        }
        int LinePosition
        {
            get;
        }
        bool HasLineInfo();
    }
    public enum MemberSerialization
    {
        OptOut,
        OptIn
    }
    public enum MissingMemberHandling
    {
        Ignore,
        Error
    }
    public enum NullValueHandling
    {
        Include,
        Ignore
    }
    public enum ObjectCreationHandling
    {
        Auto,
        Reuse,
        Replace
    }
    /// <summary>
    /// All is 3, the OR of Objects (1) and Arrays (2), so (value &amp; Objects) != 0 holds for All
    /// as well as Objects.
    /// </summary>
    [Flags]
    public enum PreserveReferencesHandling
    {
        None = 0,
        Objects = 1,
        Arrays = 2,
        All = 3
    }
    public enum ReferenceLoopHandling
    {
        Error,
        Ignore,
        Serialize
    }
    public enum Required
    {
        Default,
        AllowNull,
        Always
    }
    /// <summary>
    /// Auto takes its own bit, 4, while All is 3, combining Objects and Arrays but not Auto, so All
    /// &amp; Auto is 0.
    /// </summary>
    [Flags]
    public enum TypeNameHandling
    {
        None = 0,
        Objects = 1,
        Arrays = 2,
        Auto = 4,
        All = 3
    }
}
namespace Newtonsoft.Json.Converters
{
    public enum JsonDateTimeSerializationMode
    {
        Local,
        Utc,
        Unspecified,
        RoundtripKind
    }
    internal interface IXmlDeclaration : IXmlNode
    {
        string Version { get; }
        string Encoding { get; set; }
        string Standalone { get; set; }
    }
    internal interface IXmlElement : IXmlNode
    {
        void SetAttributeNode(IXmlNode attribute);
        string GetPrefixOfNamespace(string namespaceURI);
    }
}
namespace Newtonsoft.Json.Linq
{
    /// <summary>
    /// The indexer takes an object key and returns another IJEnumerable&lt;JToken&gt;, so lookups
    /// can be chained.
    /// </summary>
    public interface IJEnumerable<T> : IEnumerable, IEnumerable<T> where T : JToken
    {
        IJEnumerable<JToken> this[object key]
        {
            get;
        }
    }
}
namespace Newtonsoft.Json.ObservableSupport
{
    public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
    public interface INotifyCollectionChanged
    {
        event NotifyCollectionChangedEventHandler CollectionChanged;
    }
    public interface INotifyPropertyChanging
    {
        event PropertyChangingEventHandler PropertyChanging;
    }
    public enum NotifyCollectionChangedAction
    {
        Add,
        Remove,
        Replace,
        Move,
        Reset
    }
    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
namespace Newtonsoft.Json.Schema
{
    public enum UndefinedSchemaIdHandling
    {
        None,
        UseTypeName,
        UseAssemblyQualifiedName
    }
    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
}
namespace Newtonsoft.Json.Serialization
{
    public interface IContractResolver
    {
        /// <summary>
        /// Maps a runtime Type to the JsonContract that describes how it is serialized.
        /// </summary>
        JsonContract ResolveContract(Type type);
    }
    internal interface IMetadataTypeAttribute
    {
        Type MetadataClassType { get; }
    }
    /// <summary>
    /// Reads or writes one member value on the given target object.
    /// </summary>
    public interface IValueProvider
    {
        void SetValue(object target, object value);
        object GetValue(object target);
    }
    public delegate object ObjectConstructor<T>(params object[] args);
}
namespace Newtonsoft.Json.Utilities
{
    internal delegate T Creator<T>();
    public delegate object D1();
    /// <summary>
    /// Each of the three wrapped interfaces exposes the wrapped object through an Underlying
    /// property typed as object, so callers must cast it.
    /// </summary>
    internal interface IWrappedCollection : IList, ICollection, IEnumerable
    {
        object UnderlyingCollection { get; }
    }
    internal interface IWrappedDictionary : IDictionary, ICollection, IEnumerable
    {
        object UnderlyingDictionary { get; }
    }
    internal interface IWrappedList : IList, ICollection, IEnumerable
    {
        object UnderlyingList { get; }
    }
    internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);
}
