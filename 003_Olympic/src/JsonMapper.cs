/*
 * Delegate types for writing values to a JsonWriter, converting JSON input to values and creating
 * IJsonWrapper instances, with a member metadata struct and a Condition enum.
 */
using System;
using System.Reflection;


public delegate void ExporterFunc< T >( T obj, JsonWriter writer );
internal delegate void ExporterFunc    ( object obj, JsonWriter writer );

public delegate TValue ImporterFunc< TJson, TValue >( TJson input );
internal delegate object ImporterFunc ( object input );

public delegate IJsonWrapper WrapperFactory ();

internal struct PropertyMetadata
{
    public MemberInfo Info;
    public bool       IsField;
    public Type       Type;
}

internal enum Condition
{
    InArray,
    InObject,
    NotAProperty,
    Property,
    Value
}
