/*
 * Turns any serializable object, or one of a fixed set of Unity and networking types, into bytes
 * and back. Break encodes the object with NetworkWriter for the listed Unity types and their
 * arrays, and with BinaryFormatter for other serializable types. It wraps the payload with its
 * assembly-qualified type name and an optional id in a SerialFillerData, then BinaryFormats that
 * wrapper. Make restores the wrapper through a binder that admits only certain types, resolves the
 * stored name and decodes the payload in the same branch order. The shared DataFill list, fed by
 * Break, can be broken as a range, rebuilt by MakeDataFill and filtered by SearchDataFill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Serializes (Breaks / Fills) object graphs and deserializes (Makes) object graphs.
/// <para>The Break command creates C# serialized byte arrays with some options built in.</para>
///   <para>The Make command will create C# deserialized objects.</para>
///   <para>The Break and Make commands will partially deserialize / serialize Unity types.</para>
/// <para>Requires no attributes and does not use the NetworkWriter for C# classes or structs.</para>
/// <para>SerialFiller Version 1.0</para>
/// </summary>

#region SerialFillerData
[Serializable]
public class SerialFillerData
{
    /// <summary>
    /// Assembly-qualified, so MakeValue's Type.GetType can resolve the type even when it lives
    /// outside the calling assembly.
    /// </summary>
    public string DataTypeName;
    /// <summary>
    /// Payload in the encoding Break chose for the type: concatenated NetworkWriter output for
    /// Unity types and their arrays, BinaryFormatter output otherwise.
    /// </summary>
    public byte[] Data;
    /// <summary>
    /// Optional tag; SearchDataFill matches it with ordinal string equality, and a null id there
    /// acts as a wildcard.
    /// </summary>
    public string Id;

    /// <summary>
    /// Left out of the serialized bytes; Break sets it from the live object, MakeValue rebuilds it
    /// from DataTypeName, and SearchDataFill compares against it.
    /// </summary>
    [NonSerialized] public Type   DataType;
    /// <summary>
    /// Also not serialized; holds the object passed to Break, or a freshly decoded object after
    /// MakeValue.
    /// </summary>
    [NonSerialized] public object Value;

    public SerialFillerData() { }

    /// <summary>
    /// valueType is dereferenced at once, so a null type throws NullReferenceException.
    /// </summary>
    public SerialFillerData ( Type valueType, byte[] bytes, string id = null )
    {
        DataTypeName = valueType.AssemblyQualifiedName;
        Data         = bytes;
        Id           = id;
    }
}
#endregion

public static class SerialFiller
{
    #region Class data
    private const string                       _logPrefix                  = "Serial Filler: ";

    private static readonly string             _makeError                  = _logPrefix + "Invalid byte array, cannot deserialize data to type: ",
                                               _unityTypeError             = _logPrefix + "Not a Unity type: ",
                                               _serialFillerMakeError      = _logPrefix + "Invalid byte array, cannot deserialize Serial Filler data";

    /// <summary>
    /// Open generic method definition looked up once; MakeUnityArray closes it over each
    /// MessageBase subclass with MakeGenericMethod.
    /// </summary>
    private static readonly MethodInfo         _networkReaderReadMessage   = typeof ( NetworkReader ).GetMethod ( "ReadMessage" );

    /// <summary>
    /// IsUnityType matches these by exact type, so subclasses of listed types are not included.
    /// Every entry needs a matching branch in both BreakUnityType and MakeUnityArray, or those
    /// methods throw NotSupportedException for it.
    /// </summary>
    private static readonly List < Type >      _unityTypes                 = new List < Type >
                                                                             {
                                                                                 typeof ( Color           ),
                                                                                 typeof ( Color32         ),
                                                                                 typeof ( GameObject      ),
                                                                                 typeof ( Matrix4x4       ),
                                                                                 typeof ( NetworkHash128  ),
                                                                                 typeof ( NetworkIdentity ),
                                                                                 typeof ( NetworkInstanceId ),
                                                                                 typeof ( NetworkSceneId  ),
                                                                                 typeof ( Plane           ),
                                                                                 typeof ( Quaternion      ),
                                                                                 typeof ( Ray             ),
                                                                                 typeof ( Rect            ),
                                                                                 typeof ( Transform       ),
                                                                                 typeof ( Vector2         ),
                                                                                 typeof ( Vector3         ),
                                                                                 typeof ( Vector4         )
                                                                             };

    static SerialFiller ()
    {
        // Gives Break and MakeDataFill a usable empty list before their first use.
        DataFill = new List < SerialFillerData > ();
    }
    #endregion

    #region Public properties
    /// <summary>
    /// Shared by every caller; BreakDataFill and SearchDataFill fall back to it when given null,
    /// and MakeDataFill may replace the instance.
    /// </summary>
    public static List < SerialFillerData > DataFill { get; set; } // Stores a collection of SerialFillerData

    /// <summary>
    /// Default for whether Break records into DataFill; Break's overrideFill argument inverts it
    /// for a single call.
    /// </summary>
    public static bool                      IsFilling { get; set; } // Automatic fill adding to the data fill
    #endregion

    #region Public enums
    /// <summary>
    /// How MakeDataFill merges the decoded list into DataFill; Ignore leaves DataFill untouched and
    /// only returns the list.
    /// </summary>
    public enum MakeType { Replace, Append, Prepend, Ignore }
    #endregion

    #region Private Break methods
    // C# type
    private static byte[] BreakCSharpType ( object subject )
    {
        BinaryFormatter binaryFormatter = new BinaryFormatter ();

        using ( MemoryStream memoryStream = new MemoryStream () )
        {
            // BinaryFormatter walks the whole object graph, so any reachable member of a
            // non-serializable type makes Serialize throw; the failure is logged with the
            // top-level type and rethrown unchanged.
            try { binaryFormatter.Serialize ( memoryStream, subject ); }
            catch ( Exception )
            {
                Debug.LogError ( _logPrefix  + "Error serializing type: " + subject.GetType () );
                throw;
            }

            // ToArray copies only the bytes written, not the stream's spare buffer capacity.
            return memoryStream.ToArray ();
        }
    }

    // Unity array type
    private static byte[] BreakUnityArray ( object subject )
    {
        List < byte > allBytes = new List < byte > ();
        
        // Elements are written back to back with no count or separator; MakeUnityArray recovers
        // them by reading until the reader position reaches the end of the bytes.
        foreach ( object element in (Array) subject ) { allBytes.AddRange ( BreakUnityType ( element ) ); }
        
        return allBytes.ToArray ();
    }
    
    // Unity type
    private static byte[] BreakUnityType ( object subject )
    {
        // Types are compared exactly below, so a subclass of a listed type (other than of
        // MessageBase) falls through to the NotSupportedException.
        Type          type   = subject.GetType ();
        NetworkWriter writer = new NetworkWriter ();
        
        // Look for special types first
        if      ( type.IsSubclassOf ( typeof ( MessageBase    ) ) ) { writer.Write ( (               MessageBase    ) subject ); }
        
        else if ( type == typeof ( Color           ) ) { writer.Write ( (               Color           ) subject ); }
        else if ( type == typeof ( Color32         ) ) { writer.Write ( (               Color32         ) subject ); }
        else if ( type == typeof ( GameObject      ) ) { writer.Write ( (               GameObject      ) subject ); }
        else if ( type == typeof ( Matrix4x4       ) ) { writer.Write ( (               Matrix4x4       ) subject ); }
        else if ( type == typeof ( NetworkHash128  ) ) { writer.Write ( (               NetworkHash128  ) subject ); }
        else if ( type == typeof ( NetworkIdentity ) ) { writer.Write ( (               NetworkIdentity ) subject ); }
        else if ( type == typeof ( NetworkInstanceId )) { writer.Write ( (              NetworkInstanceId ) subject ); }
        else if ( type == typeof ( NetworkSceneId  ) ) { writer.Write ( (               NetworkSceneId  ) subject ); }
        else if ( type == typeof ( Plane           ) ) { writer.Write ( (               Plane           ) subject ); }
        else if ( type == typeof ( Quaternion      ) ) { writer.Write ( (               Quaternion      ) subject ); }
        else if ( type == typeof ( Ray             ) ) { writer.Write ( (               Ray             ) subject ); }
        else if ( type == typeof ( Rect            ) ) { writer.Write ( (               Rect            ) subject ); }
        else if ( type == typeof ( Transform       ) ) { writer.Write ( (               Transform       ) subject ); }
        else if ( type == typeof ( Vector2         ) ) { writer.Write ( (               Vector2         ) subject ); }
        else if ( type == typeof ( Vector3         ) ) { writer.Write ( (               Vector3         ) subject ); }
        else if ( type == typeof ( Vector4         ) ) { writer.Write ( (               Vector4         ) subject ); }
        
        else { throw new NotSupportedException ( _unityTypeError + type ); }
        
        return writer.ToArray ();
    }
    #endregion

    #region Private Make methods
    // Resolves only the types that a fill can hold, so received bytes cannot make any other type
    private sealed class FillBinder : SerializationBinder
    {
        public override Type BindToType ( string assemblyName, string typeName )
        {
            // Rebuilds the assembly-qualified form the formatter split apart; a name that cannot
            // be resolved yields null and is rejected the same way as a disallowed type.
            Type type = Type.GetType ( typeName + ", " + assemblyName );

            // Throwing here aborts the whole Deserialize call; MakeCSharpType logs the error and
            // rethrows it.
            if ( type == null || ! IsFillType ( type ) ) { throw new SerializationException ( _makeError + typeName ); }

            return type;
        }
    }

    // Values, strings, enums, generic collections and arrays of those, and the game's and Unity's own types
    private static bool IsFillType ( Type type )
    {
        // Arrays are judged by their element type, recursively, so int[][] is admitted exactly
        // when int is.
        if ( type.IsArray ) { return IsFillType ( type.GetElementType () ); }
        // A generic type with any disallowed argument is rejected, whatever its own namespace or
        // assembly. Example: List<SerialFillerData> passes, because SerialFillerData is in this
        // assembly and List<> is in System.Collections.Generic.
        if ( type.IsGenericType && ! Array.TrueForAll ( type.GetGenericArguments (), IsFillType ) ) { return false; }

        // Beyond the listed system types, a type passes by namespace (closed generics from
        // System.Collections.Generic) or by assembly (this code's own, or the one holding
        // Vector3).
        return type.IsPrimitive || type.IsEnum || type == typeof ( string ) || type == typeof ( decimal ) || type == typeof ( DateTime )
            || ( type.IsGenericType && type.Namespace == "System.Collections.Generic" )
            || type.Assembly == typeof ( SerialFiller ).Assembly || type.Assembly == typeof ( Vector3 ).Assembly;
    }

    // Determines if an object is a Unity type
    private static bool IsUnityType ( Type objectType )
    {
        if ( _unityTypes.Contains ( objectType ) || objectType.IsSubclassOf ( typeof ( MessageBase ) ) )
        {
            return true;
        }

        return false;
    }

    // C# type
    private static object MakeCSharpType ( Type objectType, byte[] bytes )
    {
        // The binder limits which types the stream may create; objectType is used only in the
        // error message, and the caller does the cast.
        BinaryFormatter binaryFormatter = new BinaryFormatter { Binder = new FillBinder () };

        using ( MemoryStream memoryStream = new MemoryStream ( bytes ) )
        {
            try { return binaryFormatter.Deserialize ( memoryStream ); }
            catch ( Exception ) { Debug.LogError ( _makeError + objectType ); throw; }
        }
    }
    
    // Make an object of any type (Unity type, Unity array type, C# type and Serial Filler type)
    private static object MakeObject ( Type objectType, byte[] bytes )
    {
        // Null for non-array types; the IsArray test short-circuits before IsUnityType sees it.
        Type elementType = objectType.GetElementType ();
        
        // Same branch order as Break, so the bytes are decoded with the encoding that produced
        // them.
        if      ( objectType.IsArray && IsUnityType ( elementType ) ) { return MakeUnityArray    ( elementType, bytes ); }
        else if ( IsUnityType ( objectType ) )                        { return MakeUnityType     ( objectType,  bytes ); }
        else if ( objectType.IsSerializable )                         { return MakeCSharpType    ( objectType,  bytes ); }
        else    { throw new InvalidOperationException ( _makeError + objectType ); }
    }
    
    // Unity array type
    private static object MakeUnityArray ( Type elementType, byte[] bytes )
    {
        NetworkReader reader = new NetworkReader ( bytes );
        
        try
        {
            // The MessageBase reader is generic, so reflection closes it over the runtime element
            // type, and the results are collected in a List of that type.
            if ( elementType.IsSubclassOf ( typeof ( MessageBase ) ) )
            {
                Type       listType         = typeof ( List < > ).MakeGenericType ( elementType );
                IList      deserializedList = (IList) Activator.CreateInstance ( listType );
                MethodInfo messageType      = _networkReaderReadMessage.MakeGenericMethod ( elementType );

                // The bytes carry no count, so reading continues until the position reaches the
                // end.
                while ( reader.Position < bytes.Length )
                {
                    deserializedList.Add ((MessageBase) messageType.Invoke ( reader, null ) );
                }

                // Copied into an array of the exact element type, so callers can cast the result
                // to that array type rather than to object[].
                Array deserializedArray = Array.CreateInstance ( elementType, deserializedList.Count );
                
                for ( int i = 0; i < deserializedList.Count; i++ ) { deserializedArray.SetValue ( deserializedList [ i ], i ); }
                
                return deserializedArray;
            }

            if ( elementType == typeof ( Color           ) )
            {
                List < Color > list = new List < Color > ();
                
                // Each branch below repeats this read-until-end loop with the matching reader
                // method.
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadColor () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( Color32         ) )
            {
                List < Color32 > list = new List < Color32 > ();
                
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadColor32 () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( GameObject      ) )
            {
                List < GameObject > list = new List < GameObject> ();
                
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadGameObject () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( Matrix4x4       ) )
            {
                List < Matrix4x4 > list   = new List < Matrix4x4 > ();
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadMatrix4x4 () ); }
                
                return list.ToArray ();             
            }

            if ( elementType == typeof ( NetworkHash128  ) )
            {
                List < NetworkHash128 > list = new List < NetworkHash128 >();
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadNetworkHash128 () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( NetworkIdentity ) )
            {
                List < NetworkIdentity > list = new List < NetworkIdentity > ();
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadNetworkIdentity () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( NetworkInstanceId     ) )
            {
                List < NetworkInstanceId > list = new List < NetworkInstanceId >();
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadNetworkId () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( NetworkSceneId  ) )
            {
                List < NetworkSceneId  > list = new List < NetworkSceneId >();
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadSceneId () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( Plane           ) )
            {
                List < Plane > list = new List < Plane > ();
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadPlane () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( Quaternion      ) )
            {
                List < Quaternion > list = new List < Quaternion >();
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadQuaternion () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( Ray             ) )
            {
                List < Ray > list = new List < Ray > ();
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadRay () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( Rect            ) )
            {
                List < Rect > list = new List < Rect> ();
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadRect () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( Transform       ) )
            {
                List < Transform > list = new List < Transform>();
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadTransform () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( Vector2         ) )
            {
                List < Vector2 > list = new List < Vector2 > ();
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadVector2 () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( Vector3         ) )
            {
                List < Vector3 > list = new List < Vector3 > ();
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadVector3 () ); }
                
                return list.ToArray ();
            }

            if ( elementType == typeof ( Vector4         ) )
            {
                List < Vector4 > list = new List < Vector4 > ();
                while ( reader.Position < bytes.Length ) { list.Add ( reader.ReadVector4 () ); }
                
                return list.ToArray ();
            }

            // Reached only for an element type with no branch; the handler below catches it, logs
            // it and rethrows it.
            throw new NotSupportedException ( _unityTypeError + elementType );
        } 
        catch ( Exception ) { Debug.LogError ( _makeError + elementType.MakeArrayType () ); throw; }
    }

    // Unity type
    private static object MakeUnityType ( Type objectType, byte[] bytes ) 
    {
        // A single value is encoded the same way as a one-element array, so decoding as an array
        // and taking index 0 yields it; bytes that decode to no elements make GetValue(0) throw
        // IndexOutOfRangeException.
        return ( (Array) MakeUnityArray ( objectType, bytes ) ).GetValue ( 0 );
    }

    // Serial Filler type - C# type or Unity type
    private static void MakeValue ( SerialFillerData serialFillerData )
    {
        // Expects the assembly-qualified name written by the SerialFillerData constructor.
        serialFillerData.DataType = Type.GetType   ( serialFillerData.DataTypeName );
        // Type.GetType returns null for an unknown name; this turns that into an explicit
        // exception.
        if ( serialFillerData.DataType == null ) { throw new TypeLoadException ( _makeError + serialFillerData.DataTypeName ); }
        // Value receives a freshly decoded object, separate from whatever was passed to Break.
        serialFillerData.Value    =      MakeObject ( serialFillerData.DataType, serialFillerData.Data );
    }
    #endregion

    #region Public Break methods
    // Break any object
    public static byte[] Break ( object subject, string id = null, bool overrideFill = false )
    {
        if ( subject == null ) { throw new ArgumentNullException ( "subject", _logPrefix + "Cannot break null object" ); }

        Type      subjectType = subject.GetType ();
        byte[]    subjectBytes;
        Type      subjectElementType;

        // Make a byte array for the subject
        if      ( subjectType.IsArray && IsUnityType ( ( subjectElementType = subjectType.GetElementType () ) ) ) { subjectBytes = BreakUnityArray (   subject ); }
        else if ( IsUnityType ( subjectType ) )                                                                    { subjectBytes = BreakUnityType  (   subject ); }
        else if ( subjectType.IsSerializable )                                                                     { subjectBytes = BreakCSharpType (   subject ); }
        else { throw new NotSupportedException ( _logPrefix + "Cannot serialize type: " + subjectType ); }

        // The wrapper records the runtime type, so the object is rebuilt as that type, not as the
        // argument's declared type. Break returns the BinaryFormatter form of this wrapper, not
        // the bare payload, so the bytes must be read back with Make.
        SerialFillerData serialFillerData = new SerialFillerData ( subjectType, subjectBytes, id );
        serialFillerData.Value    = subject;
        serialFillerData.DataType = subject.GetType ();
        
        // Add the SerialFillerData to the DataFill - may be temporary per use
        if ( overrideFill ) { overrideFill = ! IsFilling; }
        else                { overrideFill =   IsFilling; }
        
        if ( overrideFill )
        {
            if ( DataFill == null ) { DataFill = new List < SerialFillerData > (); }
            
            // The live wrapper is stored, so it keeps Value and DataType, which the serialized
            // bytes lack.
            DataFill.Add ( serialFillerData );
        }
        
        // Return the C# serialized byte array of the SerialFillerData
        return BreakCSharpType ( serialFillerData );
    }
    #endregion
    
    #region Public BreakFill methods
    // Break the Serial Filler DataFill
    public static byte [] BreakDataFill ( List < SerialFillerData > dataFill = null, int index = 0, int count = -1 )
    {
        // Null falls back to the shared DataFill.
        if ( dataFill == null ) { dataFill = DataFill; }
        if ( index  < 0 ) { throw new ArgumentOutOfRangeException ( "index", _logPrefix + "Cannot break data fill from index of less than zero" ); }
        // An empty list already fails here, because index 0 is greater than Count - 1 = -1.
        if ( index  > dataFill.Count - 1 ) { throw new ArgumentOutOfRangeException ( "index", _logPrefix + "Cannot break data fill from index greater than fill count" ); }
        if ( dataFill == null ) { throw new InvalidOperationException ( _logPrefix + "Cannot break null data fill" ); }
        if ( dataFill.Count == 0 ) { throw new InvalidOperationException ( _logPrefix + "Cannot break empty data fill" ); }
        // -1 means through the end. Example: with 10 entries and index 5, count becomes 5,
        // covering indices 5 to 9.
        if ( count  == -1 ) { count = dataFill.Count - index; }
        // Example: with 10 entries, index 3 and count 5 give 8, which passes and covers indices 3
        // to 7; count 8 would give 11 and throw.
        if ( index + count > dataFill.Count ) { throw new ArgumentOutOfRangeException ( "count", _logPrefix + "Cannot break data fill to count greater than fill count" ); }
        
        // The full list is serialized as it is; only a true sub-range is copied with GetRange.
        if ( index > 0 || count < dataFill.Count ) { dataFill = dataFill.GetRange ( index, count ); }
        
        // Only DataTypeName, Data and Id of each entry go into the bytes; MakeDataFill rebuilds
        // DataType and Value.
        return BreakCSharpType ( dataFill );
    }
    #endregion

    #region Public Make methods
    // Make any object
    public static object Make ( byte[] bytes, out string id )
    {
        if ( bytes == null ) { throw new ArgumentNullException ( "bytes", _logPrefix + "Cannot make object from null byte array" ); }
        if ( bytes.Length == 0 ) { throw new ArgumentOutOfRangeException ( "bytes", _logPrefix + "Cannot make object from empty byte array" ); }
                    
        SerialFillerData serialFillerData;
        
        // The binder admits SerialFillerData because it is in this assembly; any other type in the
        // stream fails and is logged here as invalid input.
        try { serialFillerData = (SerialFillerData) MakeCSharpType ( typeof ( SerialFillerData ), bytes ); }
        catch ( Exception ) { Debug.LogError ( _serialFillerMakeError ); throw; }
        
        // Sets DataType, which the return line needs; it also decodes the payload into the
        // wrapper.
        MakeValue ( serialFillerData ); // The Serial Filler type value
        
        id = serialFillerData.Id;

        // The payload is decoded a second time here, so the returned object is separate from
        // serialFillerData.Value.
        return MakeObject ( serialFillerData.DataType, serialFillerData.Data );
    }
    
    // Make any object
    public static object Make ( byte[] bytes ) { string id; return Make ( bytes, out id ); }
    #endregion

    #region Public MakeFill methods
    // Make the DataFill
    public static List < SerialFillerData > MakeDataFill ( byte[] bytes, MakeType makeType = MakeType.Replace )
    {
        if ( bytes == null ) { throw new ArgumentNullException ( "bytes", _logPrefix + "Cannot make data fill from null byte array" ); }
        if ( bytes.Length == 0 ) { throw new ArgumentOutOfRangeException ( "bytes", _logPrefix + "Cannot make data fill from empty byte array" ); }

        List < SerialFillerData > dataFill;
        
        try { dataFill = (List < SerialFillerData >) MakeCSharpType ( typeof ( List < SerialFillerData > ), bytes ); }
        catch ( Exception ) { Debug.LogError ( _serialFillerMakeError ); throw; }
        
        // Restores DataType and Value on every entry so SearchDataFill can match by type; one
        // failing entry aborts the call before DataFill changes.
        foreach ( SerialFillerData serialFillerData in dataFill ) { MakeValue ( serialFillerData ); } // The Serial Filler type values
        
        switch ( makeType )
        {
            // DataFill becomes this very list, so later changes through either reference affect
            // both.
            case MakeType.Replace: DataFill =             dataFill;  break;
            // Adds after the existing entries; the returned list holds only the decoded entries.
            case MakeType.Append:  DataFill.AddRange    ( dataFill ); break;
            // The decoded list is extended with the old entries and then becomes DataFill, so the
            // new entries come first and the returned list is DataFill itself.
            case MakeType.Prepend: dataFill.AddRange    ( DataFill ); DataFill = dataFill; break;
        }
        
        // Under Ignore, DataFill stays unchanged.
        return dataFill;
    }
    #endregion
    
    #region Public SearchDataFill methods
    // Searches the DataFill for a particular Id or Type
    public static List < SerialFillerData > SearchDataFill ( Type dataType, string id, List < SerialFillerData > dataFill = null )
    {
        if ( dataFill == null ) { dataFill = DataFill; }
        
        List < SerialFillerData > searchResults = new List < SerialFillerData > ();
        
        foreach ( SerialFillerData serialfillerData in dataFill )
        {
            // Types are compared exactly, so an entry whose DataType is a subclass of dataType
            // does not match; a null dataType matches every entry.
            if ( serialfillerData.DataType == dataType || dataType == null )
            {
                // Ids are compared with ordinal string equality; with both criteria null, every
                // entry is returned in fill order.
                if ( serialfillerData.Id == id || id == null ) { searchResults.Add ( serialfillerData ); }
            }
        }
        
        return searchResults;
    }
    
    /// <summary>
    /// Filters by type only; the id criterion is null and so matches all.
    /// </summary>
    public static List < SerialFillerData > SearchDataFill ( Type dataType, List < SerialFillerData > dataFill = null )
    { return SearchDataFill ( dataType, null, dataFill ); }
    
    /// <summary>
    /// Filters by id only; the type criterion is null and so matches all.
    /// </summary>
    public static List < SerialFillerData > SearchDataFill ( string id, List < SerialFillerData > dataFill = null )
    { return SearchDataFill ( null, id, dataFill ); }   
    #endregion
}
