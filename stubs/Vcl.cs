// Stand-in for the maker's component runtime (Vcl, Vcl.Collections), which no registry serves; written
// for this project from its callers. A component or item holds the handle of its native object
// (Vcl.Native.Access); the storage calls hold settings while there is none and replay them once made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using Vcl.Native;

namespace Vcl
{
    public interface IVclContainer
    {
        bool Get_Has_Storage();
    }

    /// <summary>What a component owns and passes its storage calls on to.</summary>
    internal interface IVclChild
    {
        void VCL_PopulateStorage( bool InvalidateHandle );
        void VCL_PopulateFromStorage();
        void VCL_DestroyIntStorge();
    }

    public struct VclTmpStorage<T>
    {
        T fValue;
        bool fAssigned;

        public void Set( T value )
        {
            fValue = value;
            fAssigned = true;
        }

        public T Get() { return fValue; }
        public bool IsAssigned() { return fAssigned; }
    }

    public class VclBinaryData
    {
        VclComponent fOwner;

        public void SetOwner( VclComponent owner ) { fOwner = owner; }
    }

    public class VCLCopmonentConverter : ComponentConverter
    {
        public VCLCopmonentConverter( Type type ) : base( type ) { }
    }

    public class VclComponent : Component, IVclContainer, ISupportInitialize
    {
        protected int m_InUpdate;
        protected bool m_FromDesignMode;
        protected bool m_IsDisposed;
        protected VclBinaryData fBinaryData;
        int fHandle;
        string fClassName;
        readonly List<IVclChild> fChildren = new List<IVclChild>();

        public VclComponent() { }
        public VclComponent( int unused ) { }
        public VclComponent( bool FormInitSection ) { }
        public VclComponent( IContainer container ) { container?.Add( this ); }
        public VclComponent( IComponent root ) { }
        public VclComponent( IComponent root, bool FormInitSection, bool unused ) { }

        public int Get_Own_Handle() { return fHandle; }
        public int Get_VCL_Handle() { return fHandle; }

        /// <summary>Makes a native object of the class now in place of any earlier one, or, when
        /// createNow is false, at EndInit.</summary>
        protected void OpenVcl( string ClassName, bool FormInitSection, bool createNow )
        {
            fClassName = ClassName;
            if( createNow )
            {
                Access.VCL_Release( fHandle );
                fHandle = Access.VCL_Create( ClassName, this );
            }
        }

        /// <summary>Replays what storage holds.</summary>
        protected void _VCL_InitializeDefaults( bool FormInitSection, bool Opened ) { VCL_PopulateFromStorage(); }

        public virtual void _VCL_RegisterPins() { }
        public virtual void _VCL_UnRegisterPins() { }
        public virtual bool Get_Has_Storage() { return false; }

        /// <summary>Storage takes the live settings; InvalidateHandle lets the native object go.</summary>
        public virtual void VCL_PopulateStorage( bool InvalidateHandle )
        {
            foreach( var child in fChildren )
                child.VCL_PopulateStorage( InvalidateHandle );

            if( InvalidateHandle )
            {
                Access.VCL_Release( fHandle );
                fHandle = 0;
            }
        }

        public virtual void VCL_PopulateFromStorage()
        {
            foreach( var child in fChildren )
                child.VCL_PopulateFromStorage();
        }

        public virtual void VCL_DestroyIntStorge() { }
        public virtual void MakeVCLInstance( bool FromAddRange ) { }

        public virtual VclBinaryData InternalData
        {
            get { return fBinaryData; }
            set { fBinaryData = value; }
        }

        internal void Add_VCL_Child( IVclChild child ) { fChildren.Add( child ); }
        public void Remove_VCL_Child( object child ) { fChildren.Remove( child as IVclChild ); }

        public void BeginInit() { }

        /// <summary>Makes the native object that OpenVcl put off and applies what was held.</summary>
        public void EndInit()
        {
            if( fHandle == 0 && fClassName != null )
            {
                fHandle = Access.VCL_Create( fClassName, this );
                VCL_PopulateFromStorage();
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && !m_IsDisposed )
            {
                Access.VCL_Release( fHandle );
                fHandle = 0;
                m_IsDisposed = true;
            }
            base.Dispose( disposing );
        }
    }

    public class VclCollectionItem
    {
        protected bool m_IsDisposed;
        internal int fHandle;

        public VclCollectionItem() { }
        public VclCollectionItem( int handle ) { fHandle = handle; }
        public VclCollectionItem( IVclContainer container ) { }
        public VclCollectionItem( IVclContainer container, int handle ) { fHandle = handle; }
        public VclCollectionItem( IVclContainer container, int handle, VclCollectionItem other ) { fHandle = handle; }
        public VclCollectionItem( IVclContainer container, string propertyName ) { }
        public VclCollectionItem( IVclContainer container, string propertyName, VclCollectionItem other ) { }

        public int Get_Own_Handle() { return fHandle; }
        public int Get_VCL_Handle() { return fHandle; }

        public virtual void VCLUpdate() { }
        public virtual bool Get_Has_Storage() { return false; }

        public virtual void VCL_PopulateStorage( bool InvalidateHandle )
        {
            if( InvalidateHandle )
                fHandle = 0;
        }

        public virtual void VCL_PopulateFromStorage() { }
        public virtual void VCL_DestroyIntStorge() { }
        protected virtual void Dispose( bool Disposing ) { m_IsDisposed = true; }
    }

    /// <summary>
    /// The items of a component's collection property. Every change, also through List, reaches the
    /// native collection of that name: an item added gets a native item and applies what it holds, an
    /// item removed keeps its settings in its storage.
    /// </summary>
    public abstract class VclCollectionProperty<T> : CollectionBase, IVclChild where T : VclCollectionItem
    {
        readonly IVclContainer fContainer;
        readonly string fPropertyName;

        protected abstract T CreateInstance( IVclContainer container, string propertyName, T other );
        protected abstract T CreateInstance( int handle );
        protected abstract T CreateInstance();

        public VclCollectionProperty() { }
        public VclCollectionProperty( int handle ) { }
        public VclCollectionProperty( IVclContainer container ) : this( container, null, null ) { }
        public VclCollectionProperty( IVclContainer container, int handle ) : this( container, null, null ) { }
        public VclCollectionProperty( IVclContainer container, int handle, VclCollectionProperty<T> other ) : this( container, null, other ) { }
        public VclCollectionProperty( IVclContainer container, string propertyName ) : this( container, propertyName, null ) { }

        /// <summary>Takes over the container's native collection, with copies of other's items.</summary>
        public VclCollectionProperty( IVclContainer container, string propertyName, VclCollectionProperty<T> other )
        {
            fContainer = container;
            fPropertyName = propertyName;
            ( container as VclComponent )?.Add_VCL_Child( this );
            var copies = new List<T>();
            if( other != null )
                foreach( T item in other )
                    copies.Add( CreateInstance( container, propertyName, item ) );

            var natives = NativeItems();
            if( natives != null )
            {
                foreach( var native in natives )
                    Access.VCL_Release( native.Handle );
                natives.Clear();
            }
            foreach( var item in copies )
                List.Add( item );
        }

        List<NativeObject> NativeItems()
        {
            var owner = fContainer as VclComponent;
            return owner == null || fPropertyName == null ? null : Access.VCL_Find( owner.Get_Own_Handle() )?.Items( fPropertyName );
        }

        void Attach( int index, T item )
        {
            var natives = NativeItems();
            if( natives == null )
                return;

            var native = new NativeObject();
            item.fHandle = Access.VCL_Add( native, item );
            natives.Insert( index, native );
            item.VCL_PopulateFromStorage();
        }

        void Detach( T item )
        {
            int handle = item.Get_Own_Handle();
            if( handle == 0 )
                return;

            item.VCL_PopulateStorage( true );
            NativeItems()?.Remove( Access.VCL_Find( handle ) );
            Access.VCL_Release( handle );
        }

        protected override void OnInsertComplete( int index, object value ) { Attach( index, (T)value ); }
        protected override void OnRemoveComplete( int index, object value ) { Detach( (T)value ); }

        protected override void OnSetComplete( int index, object oldValue, object newValue )
        {
            Detach( (T)oldValue );
            Attach( index, (T)newValue );
        }

        protected override void OnClear()
        {
            foreach( T item in InnerList )
                Detach( item );
        }

        protected T GetItem( int index ) { return (T)List[ index ]; }
        protected void SetItem( int index, T value ) { List[ index ] = value; }

        protected T IntAdd()
        {
            T item = CreateInstance();
            List.Add( item );
            return item;
        }

        protected void Insert( int index, T value ) { List.Insert( index, value ); }
        protected void Add( T value ) { List.Add( value ); }
        protected T Add() { return IntAdd(); }

        public virtual void Add( int count )
        {
            for( int i = 0; i < count; i++ )
                IntAdd();
        }

        protected void AddRange( T[] value )
        {
            foreach( T item in value )
                Add( item );
        }

        protected void Remove( int index ) { List.RemoveAt( index ); }
        protected void Remove( T value ) { List.Remove( value ); }

        public virtual void VCL_PopulateStorage( bool InvalidateHandle )
        {
            foreach( T item in InnerList )
                item.VCL_PopulateStorage( InvalidateHandle );
        }

        /// <summary>Gives each item that has no native item one, in order.</summary>
        public virtual void VCL_PopulateFromStorage()
        {
            for( int i = 0; i < Count; i++ )
                if( GetItem( i ).Get_Own_Handle() == 0 )
                    Attach( i, GetItem( i ) );
        }

        public virtual void VCL_DestroyIntStorge()
        {
            foreach( T item in InnerList )
                item.VCL_DestroyIntStorge();
        }
    }
}

namespace Vcl.Collections
{
    public class VCLCustomCollectionEditor<TCollection, TItem> : CollectionEditor
    {
        public VCLCustomCollectionEditor( Type type ) : base( type ) { }
    }
}
