/*
 * Defines a collection item that holds a name, a level and a detection mode, plus the typed
 * collection of such items. The item uses the same buffer-or-handle scheme as ChangeRange. Values
 * live in a private buffer object while one exists. Otherwise they are read and written by
 * property name through the handle, and with neither they fall back to an empty or default value.
 * A new item gets a buffer depending on its container's Get_Has_Storage. Copy constructors take
 * pending values from the source item's buffer or, failing that, from its getters.
 */
using System;

namespace Ixvotix.SignalLab {
[System.ComponentModel.ToolboxItem( false )]
[System.ComponentModel.Description( "Level to be detected." )]
public partial class LevelValue : Vcl.VclCollectionItem
{
	public override void VCLUpdate()
	{
		base.VCLUpdate();
	}

	/// <summary>
	/// True exactly while this item holds a buffer; the copy constructors query the same method on
	/// their source item.
	/// </summary>
	public override bool Get_Has_Storage()
	{
		return Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false;
	}

	/// <summary>
	/// Creates a buffer only if none exists. The three values are read while the field is still
	/// null, so they come from the handle; with no handle the buffer starts with nothing assigned.
	/// </summary>
	public override void VCL_PopulateStorage( bool InvalidateHandle )
	{
		if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ))
		{
			__T_VCL_TMP_STORAGE__ aStorage = new __T_VCL_TMP_STORAGE__();
			if( Get_Own_Handle() != 0 )
			{
				aStorage.Name.Set( Name );
				aStorage.Level.Set( Level );
				aStorage.Mode.Set( Mode );
			}

			__VCL_TMP_Storage__ = aStorage;
		}
		base.VCL_PopulateStorage( InvalidateHandle );
	}

	public override void VCL_PopulateFromStorage()
	{
		if( Get_Own_Handle() != 0 && __VCL_TMP_Storage__ != null )
		{
			__T_VCL_TMP_STORAGE__ aStorage = __VCL_TMP_Storage__;
			// The field is cleared first so the setters below write to the handle; entries never
			// assigned are skipped and keep the handle's values.
			__VCL_TMP_Storage__ = null;
			if( aStorage.Name.IsAssigned() )
				Name = aStorage.Name.Get();

			if( aStorage.Level.IsAssigned() )
				Level = aStorage.Level.Get();

			if( aStorage.Mode.IsAssigned() )
				Mode = aStorage.Mode.Get();

			(aStorage as System.IDisposable)?.Dispose();;
		}
		base.VCL_PopulateFromStorage();
	}

	[System.ComponentModel.Browsable( true )]
	[System.ComponentModel.DefaultValue( "" )]
	[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible )]
	[System.ComponentModel.Description( "Specifies the name of the item." )]
	[System.ComponentModel.Editor( typeof( Ixvotix.Design.SignalLabAdditional.LocalPropertyEditor ), typeof( System.Drawing.Design.UITypeEditor ))]
	public string Name
	{
		// With neither a buffer nor a handle this returns the same value as the DefaultValue
		// attribute above, so designers treat that state as the default.
		get
		{
			string RetValue;
			if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
				RetValue = __VCL_TMP_Storage__.Name.Get();

			else if( Get_Own_Handle() != 0 )
				RetValue = Vcl.Native.Access.VCL_GetStringProperty(  Get_VCL_Handle(), "Name" );

			else
				RetValue = "";

			return RetValue;
		}
		set
		{
			// Follows the same rule as the other setters. No handle and no buffer creates a
			// buffer, and an existing buffer takes the value even when a handle exists.
			if( Get_Own_Handle() == 0 && Object.ReferenceEquals( __VCL_TMP_Storage__, null ))
				__VCL_TMP_Storage__ = new __T_VCL_TMP_STORAGE__();

			if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
				__VCL_TMP_Storage__.Name.Set( value );

			else
				Vcl.Native.Access.VCL_SetStringProperty(  Get_VCL_Handle(), "Name", value );

		}
	}

	[System.ComponentModel.Browsable( true )]
	[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible )]
	[System.ComponentModel.Description( "Specifies the level to be detected." )]
	[System.ComponentModel.Editor( typeof( Ixvotix.Design.SignalLabAdditional.LocalPropertyEditor ), typeof( System.Drawing.Design.UITypeEditor ))]
	public double Level
	{
		// Returns 0 when there is neither a buffer nor a handle.
		get
		{
			double RetValue;
			if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
				RetValue = __VCL_TMP_Storage__.Level.Get();

			else if( Get_Own_Handle() != 0 )
				RetValue = Vcl.Native.Access.VCL_GetDoubleProperty(  Get_VCL_Handle(), "Level" );

			else
				RetValue = 0;

			return RetValue;
		}
		set
		{
			if( Get_Own_Handle() == 0 && Object.ReferenceEquals( __VCL_TMP_Storage__, null ))
				__VCL_TMP_Storage__ = new __T_VCL_TMP_STORAGE__();

			if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
				__VCL_TMP_Storage__.Level.Set( value );

			else
				Vcl.Native.Access.VCL_SetDoubleProperty(  Get_VCL_Handle(), "Level", value );

		}
	}

	[System.ComponentModel.Browsable( true )]
	[System.ComponentModel.DefaultValue( default( Ixvotix.SignalLab.LevelDetectMode ) )]
	[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible )]
	[System.ComponentModel.Description( "Specifies the level detection mode (bellow, above etc.)." )]
	[System.ComponentModel.Editor( typeof( Ixvotix.Design.SignalLabAdditional.LocalPropertyEditor ), typeof( System.Drawing.Design.UITypeEditor ))]
	public Ixvotix.SignalLab.LevelDetectMode Mode
	{
		// The handle keeps the mode as an integer, so reads cast the integer to LevelDetectMode
		// and writes cast it back. An integer outside the enum's named members passes through the
		// cast unchanged. With neither buffer nor handle, the result is the enum's zero value,
		// matching DefaultValue.
		get
		{
			Ixvotix.SignalLab.LevelDetectMode RetValue;
			if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
				RetValue = __VCL_TMP_Storage__.Mode.Get();

			else if( Get_Own_Handle() != 0 )
				RetValue = (Ixvotix.SignalLab.LevelDetectMode)Vcl.Native.Access.VCL_GetIntegerProperty(  Get_VCL_Handle(), "Mode" );

			else
				RetValue = default( Ixvotix.SignalLab.LevelDetectMode );

			return RetValue;
		}
		set
		{
			if( Get_Own_Handle() == 0 && Object.ReferenceEquals( __VCL_TMP_Storage__, null ))
				__VCL_TMP_Storage__ = new __T_VCL_TMP_STORAGE__();

			if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
				__VCL_TMP_Storage__.Mode.Set( value );

			else
				Vcl.Native.Access.VCL_SetIntegerProperty(  Get_VCL_Handle(), "Mode", (int)value );

		}
	}

	/// <summary>
	/// Discards pending values without applying them to the handle.
	/// </summary>
	public override void VCL_DestroyIntStorge()
	{
		if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
		{
			(__VCL_TMP_Storage__ as System.IDisposable)?.Dispose();;
			__VCL_TMP_Storage__ = null;
		}
		base.VCL_DestroyIntStorge();
	}


	/// <summary>
	/// Holds one pending entry for each of Name, Level and Mode.
	/// </summary>
	private class __T_VCL_TMP_STORAGE__
	{
		public Vcl.VclTmpStorage<string> Name;
		public Vcl.VclTmpStorage<double> Level;
		public Vcl.VclTmpStorage<Ixvotix.SignalLab.LevelDetectMode> Mode;
	}

	private __T_VCL_TMP_STORAGE__ __VCL_TMP_Storage__;

	/// <summary>
	/// Creates an item with no buffer, so every property goes to the handle whenever Get_Own_Handle
	/// is nonzero.
	/// </summary>
	public LevelValue( int handle ) : base( handle ) {}

	/// <summary>
	/// The new item buffers only if its container does. If an exception occurs, base.Dispose(true)
	/// runs directly, bypassing __Destroy.
	/// </summary>
	public LevelValue( Vcl.IVclContainer container, int handle, LevelValue other ) : base( container, handle, other )
	{
		bool bSuccess = false;
		try
		{
			if( container.Get_Has_Storage() )
				__VCL_TMP_Storage__ = new __T_VCL_TMP_STORAGE__();

			if( other == null )
			{
				bSuccess = true;
				return;
			}
	
	
			// Only the source's assigned entries are copied. Example: a source buffer with only
			// Level = 2 assigned gives this item Level 2 and leaves Name and Mode unset.
			if( other.__VCL_TMP_Storage__ != null )
			{
				if( other.__VCL_TMP_Storage__.Name.IsAssigned() )
					Name = other.__VCL_TMP_Storage__.Name.Get();
	
				if( other.__VCL_TMP_Storage__.Level.IsAssigned() )
					Level = other.__VCL_TMP_Storage__.Level.Get();
	
				if( other.__VCL_TMP_Storage__.Mode.IsAssigned() )
					Mode = other.__VCL_TMP_Storage__.Mode.Get();
	
				bSuccess = true;
				return;
			}
	
			// A source with neither storage nor a handle has nothing to give, so the item keeps
			// its own state.
			if( !other.Get_Has_Storage() && other.Get_Own_Handle() == 0 )
			{
				bSuccess = true;
				return;
			}
	
	
			// Reached when the source has no buffer object but reports storage or a handle, so its
			// getters supply the values. Each assignment goes into this item's buffer if it has
			// one, otherwise by the setters' rules.
			Name = other.Name;
			Level = other.Level;
			Mode = other.Mode;
			bSuccess = true;
		}
		finally
		{
			if( bSuccess == false )
				base.Dispose( true );

		}
	}

	/// <summary>
	/// Gives the item a buffer only when the container reports storage.
	/// </summary>
	public LevelValue( Vcl.IVclContainer container, int handle ) : base( container, handle )
	{
		bool bSuccess = false;
		try
		{
			if( !container.Get_Has_Storage() )
			{
				bSuccess = true;
				return;
			}
	
			__VCL_TMP_Storage__ = new __T_VCL_TMP_STORAGE__();
			bSuccess = true;
		}
		finally
		{
			if( bSuccess == false )
				base.Dispose( true );

		}
	}

	/// <summary>
	/// Applies the same copy rules as the handle-based copy constructor, with a property name
	/// passed to the base in place of a handle.
	/// </summary>
	public LevelValue( Vcl.IVclContainer container, string property_name, LevelValue other ) : base( container, property_name, other )
	{
		bool bSuccess = false;
		try
		{
			if( container.Get_Has_Storage() )
				__VCL_TMP_Storage__ = new __T_VCL_TMP_STORAGE__();

			if( other == null )
			{
				bSuccess = true;
				return;
			}
	
	
			if( other.__VCL_TMP_Storage__ != null )
			{
				if( other.__VCL_TMP_Storage__.Name.IsAssigned() )
					Name = other.__VCL_TMP_Storage__.Name.Get();
	
				if( other.__VCL_TMP_Storage__.Level.IsAssigned() )
					Level = other.__VCL_TMP_Storage__.Level.Get();
	
				if( other.__VCL_TMP_Storage__.Mode.IsAssigned() )
					Mode = other.__VCL_TMP_Storage__.Mode.Get();
	
				bSuccess = true;
				return;
			}
	
			if( !other.Get_Has_Storage() && other.Get_Own_Handle() == 0 )
			{
				bSuccess = true;
				return;
			}
	
	
			Name = other.Name;
			Level = other.Level;
			Mode = other.Mode;
			bSuccess = true;
		}
		finally
		{
			if( bSuccess == false )
				base.Dispose( true );

		}
	}

	/// <summary>
	/// Gives the item a buffer only when the container reports storage.
	/// </summary>
	public LevelValue( Vcl.IVclContainer container, string property_name ) : base( container, property_name )
	{
		bool bSuccess = false;
		try
		{
			if( !container.Get_Has_Storage() )
			{
				bSuccess = true;
				return;
			}
	
			__VCL_TMP_Storage__ = new __T_VCL_TMP_STORAGE__();
			bSuccess = true;
		}
		finally
		{
			if( bSuccess == false )
				base.Dispose( true );

		}
	}

	public LevelValue( Vcl.IVclContainer container ) : base( container )
	{
		bool bSuccess = false;
		try
		{
			if( !container.Get_Has_Storage() )
			{
				bSuccess = true;
				return;
			}
	
			__VCL_TMP_Storage__ = new __T_VCL_TMP_STORAGE__();
			bSuccess = true;
		}
		finally
		{
			if( bSuccess == false )
				base.Dispose( true );

		}
	}

	/// <summary>
	/// Always starts with a buffer, since there is no container to consult, so values set now stay
	/// pending.
	/// </summary>
	public LevelValue()
	{
		bool bSuccess = false;
		try
		{
			__VCL_TMP_Storage__ = new __T_VCL_TMP_STORAGE__();
			bSuccess = true;
		}
		finally
		{
			if( bSuccess == false )
				base.Dispose( true );

		}
	}

	/// <summary>
	/// Returns early once m_IsDisposed is set, so repeated disposal does nothing here.
	/// </summary>
	private void __Destroy()
	{
		if( m_IsDisposed )
			return;

		if( Object.ReferenceEquals( __VCL_TMP_Storage__, null ) == false )
		{
			(__VCL_TMP_Storage__ as System.IDisposable)?.Dispose(); ;
		}
	}

	/// <summary>
	/// The finally block makes base.Dispose(true) run even if __Destroy throws; Disposing false
	/// skips __Destroy.
	/// </summary>
	protected override void Dispose( bool Disposing )
	{
		if( Disposing )
		{
			try
			{
				__Destroy();
			}
			finally
			{
				base.Dispose( true );
			}
		}
		else
			base.Dispose( false );

	}

}

/// <summary>
/// Typed collection of LevelValue items. Each CreateInstance overload builds an item through the
/// matching LevelValue constructor, and the other members forward to the base collection.
/// </summary>
[System.ComponentModel.Editor( typeof( LevelValuesCollectionEditor ), typeof( System.Drawing.Design.UITypeEditor )) ]
public class LevelValues : Vcl.VclCollectionProperty<LevelValue>
{
	protected override LevelValue CreateInstance( Vcl.IVclContainer container, string property_name, LevelValue other ) { return new LevelValue( container, property_name, other ); }
	protected override LevelValue CreateInstance( int CollectionItem ) { return new LevelValue( CollectionItem ); }
	protected override LevelValue CreateInstance() { return new LevelValue(); }

	/// <summary>
	/// Reads and writes go through the base GetItem and SetItem.
	/// </summary>
	public LevelValue this[ int index ] 
	{ 
		get { return GetItem( index ); }
		set { SetItem( index, value ); }
	}

	/// <summary>
	/// Makes the base IntAdd available within this assembly as a LevelValue result.
	/// </summary>
	internal LevelValue IntAdd() { return base.IntAdd(); }

	public void Insert( int index, LevelValue value ) { base.Insert( index, value ); }

	public void Add( LevelValue value ) { base.Add( value ); }
	public LevelValue Add() { return base.Add(); }
	public override void Add( int count ) { base.Add( count ); }

	public void AddRange( LevelValue[] value ) { base.AddRange( value ); }

	public void Remove( int index ) { base.Remove( index ); }
	public void Remove( LevelValue value ) { base.Remove( value ); }

	/// <summary>
	/// Looks the item up in the base List.
	/// </summary>
	public int IndexOf( LevelValue value )
	{
		return List.IndexOf( value );
	}

	public override void VCL_DestroyIntStorge()
	{
		base.VCL_DestroyIntStorge();
	}

	/// <summary>
	/// Each constructor only forwards its arguments to the matching base constructor.
	/// </summary>
	public LevelValues( int handle ) : base( handle ) {}

	public LevelValues( Vcl.IVclContainer container, int handle, LevelValues other ) : base( container, handle, other ) {}

	public LevelValues( Vcl.IVclContainer container, int handle ) : base( container, handle ) {}

	public LevelValues( Vcl.IVclContainer container, string property_name, LevelValues other ) : base( container, property_name, other ) {}

	public LevelValues( Vcl.IVclContainer container, string property_name ) : base( container, property_name ) {}

	public LevelValues( Vcl.IVclContainer container ) : base( container ) {}

	public LevelValues() {}
}
}
