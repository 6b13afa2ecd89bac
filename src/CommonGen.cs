/*
 * Gives generator components the VclComponent constructor set, each passing its arguments
 * unchanged to the base, and leaves Pump abstract so that each subclass decides what one call
 * emits.
 */
using System;
using System.ComponentModel;

namespace Ixvotix.SignalLab
{
    /// <summary>
    /// Base of the generators: Pump produces the next value.
    /// </summary>
    public abstract class CommonGen : Vcl.VclComponent
    {
        public CommonGen( IComponent root, bool FormInitSection, bool Unused ) : base( root, FormInitSection, Unused ) { }
        public CommonGen( bool FormInitSection ) : base( FormInitSection ) { }
        public CommonGen( IContainer container ) : base( container ) { }
        public CommonGen( IComponent root ) : base( root ) { }
        public CommonGen( int Unused ) : base( Unused ) { }

        public abstract void Pump();
    }
}
