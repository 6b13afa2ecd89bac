// Stand-in for the maker's native component runtime (Vcl.Native), which no registry serves; written
// for this project from its callers. It keeps a table of native objects by handle; each object keeps
// its properties, its named collections of item objects and its event dispatchers, and sends and
// receives on its owner's pins. Everything runs on the caller's thread.
using System;
using System.Collections.Generic;
using OpenWire.Proxy;

namespace Vcl.Native
{
    /// <summary>A native object: the project's native classes derive from it.</summary>
    public class NativeObject
    {
        readonly Dictionary<string, object> fProperties = new Dictionary<string, object>();
        readonly Dictionary<string, object> fEvents = new Dictionary<string, object>();
        readonly Dictionary<string, List<NativeObject>> fCollections = new Dictionary<string, List<NativeObject>>();

        public int Handle { get; internal set; }

        /// <summary>The component whose pins this object sends and receives on.</summary>
        public object Owner { get; internal set; }

        internal IEnumerable<List<NativeObject>> Collections { get { return fCollections.Values; } }

        public T Get<T>( string name )
        {
            object value;
            return fProperties.TryGetValue( name, out value ) ? (T)value : default( T );
        }

        public void Set( string name, object value ) { fProperties[ name ] = value; }

        /// <summary>The dispatcher registered with the event, or null.</summary>
        public object Event( string name )
        {
            object dispatcher;
            fEvents.TryGetValue( name, out dispatcher );
            return dispatcher;
        }

        internal void SetEvent( string name, object dispatcher )
        {
            if( dispatcher == null )
                fEvents.Remove( name );
            else
                fEvents[ name ] = dispatcher;
        }

        public List<NativeObject> Items( string name )
        {
            List<NativeObject> items;
            if( !fCollections.TryGetValue( name, out items ) )
                fCollections.Add( name, items = new List<NativeObject>() );

            return items;
        }

        /// <summary>Called with each piece of data that reaches the owner's sink pin named pin.</summary>
        public virtual void Receive( string pin, object data ) { }

        protected void Send( string pin, object data ) { Pin.Send( Owner, pin, data ); }

        protected void Send( string pinList, int index, object data ) { Pin.Send( Owner, PinList.ItemName( pinList, index ), data ); }

        /// <summary>A plain real, or the value of a ranged one.</summary>
        protected static double ToReal( object data ) { return data is RangedReal ? ( (RangedReal)data ).Value : Convert.ToDouble( data ); }
    }

    /// <summary>Base of the dispatchers through which a native object fires a component's event.</summary>
    public abstract class EventDispatcher
    {
        protected Object mOwner;

        protected EventDispatcher( Object aOwner ) { mOwner = aOwner; }

        /// <summary>Registers this dispatcher with the native object's event; nothing while the handle is 0.</summary>
        protected void AddReffInt( Int32 aHandle, String aEventName ) { Access.VCL_SetEvent( aHandle, aEventName, this ); }

        public void ClearReff( Int32 aHandle, String aEventName ) { Access.VCL_SetEvent( aHandle, aEventName, null ); }
    }

    public static class Access
    {
        static readonly Dictionary<string, Func<NativeObject>> sClasses = new Dictionary<string, Func<NativeObject>>();
        static readonly Dictionary<int, NativeObject> sObjects = new Dictionary<int, NativeObject>();
        static int sLastHandle;

        public static void VCL_RegisterClass( string className, Func<NativeObject> factory )
        {
            if( !sClasses.ContainsKey( className ) )
                sClasses.Add( className, factory );
        }

        /// <summary>Makes a native object of a registered class for owner and gives its handle.</summary>
        public static int VCL_Create( string className, object owner ) { return VCL_Add( sClasses[ className ](), owner ); }

        public static int VCL_Add( NativeObject native, object owner )
        {
            native.Handle = ++sLastHandle;
            native.Owner = owner;
            sObjects.Add( native.Handle, native );
            return native.Handle;
        }

        public static NativeObject VCL_Find( int handle )
        {
            NativeObject native;
            sObjects.TryGetValue( handle, out native );
            return native;
        }

        /// <summary>Lets the native object and the items of its collections go.</summary>
        public static void VCL_Release( int handle )
        {
            var native = VCL_Find( handle );
            if( native == null )
                return;

            sObjects.Remove( handle );
            foreach( var items in native.Collections )
                foreach( var item in items )
                    VCL_Release( item.Handle );
        }

        public static void VCL_SetEvent( int handle, string eventName, object dispatcher ) { VCL_Find( handle )?.SetEvent( eventName, dispatcher ); }

        public static int VCL_GetIntegerProperty( int handle, string name ) { return Get( handle, name, 0 ); }
        public static void VCL_SetIntegerProperty( int handle, string name, int value ) { VCL_Find( handle )?.Set( name, value ); }
        public static double VCL_GetDoubleProperty( int handle, string name ) { return Get( handle, name, 0.0 ); }
        public static void VCL_SetDoubleProperty( int handle, string name, double value ) { VCL_Find( handle )?.Set( name, value ); }
        public static string VCL_GetStringProperty( int handle, string name ) { return Get( handle, name, "" ); }
        public static void VCL_SetStringProperty( int handle, string name, string value ) { VCL_Find( handle )?.Set( name, value ); }

        static T Get<T>( int handle, string name, T defaultValue )
        {
            var value = VCL_Find( handle )?.Get<object>( name );
            return value == null ? defaultValue : (T)value;
        }
    }
}
