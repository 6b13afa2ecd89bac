using System;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Ixvotix.Design.SignalLabAdditional
{
    /// <summary>
    /// Designer of the SignalLab components.
    /// </summary>
    public class LocalComponentDesigner : ComponentDesigner
    {
    }

    /// <summary>
    /// Editor of the SignalLab properties.
    /// </summary>
    public class LocalPropertyEditor : UITypeEditor
    {
    }
}
