/*
 * Specializes VCLCustomCollectionEditor for LevelValues holding LevelValue items, forwarding the
 * edited type to the base.
 */
using System;
using Vcl;
using Vcl.Collections;
using OpenWire.Proxy;


namespace Ixvotix.SignalLab
{
    internal class LevelValuesCollectionEditor : VCLCustomCollectionEditor<LevelValues, Ixvotix.SignalLab.LevelValue>
    {
        public LevelValuesCollectionEditor(Type type) : base(type) {}
    }
}
