/*
 * Temporary storage that buffers SynchronizeType and Value for GenericRealValue; the field stays
 * null until buffering is needed.
 */
using System;
using Vcl;

namespace Ixvotix.SignalLab
{
    public partial class GenericRealValue
    {
        class __T_VCL_TMP_STORAGE__
        {
            public VclTmpStorage<Ixvotix.SignalLab.SynchronizeType> SynchronizeType;
            public VclTmpStorage<System.Double> Value;
        }

        __T_VCL_TMP_STORAGE__ __VCL_TMP_Storage__;
    }
}
