namespace CalroVex.ThermalInstruments.NGTGA.Calibrations;

using System;
using System.IO;

using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.Utils;

/// <summary>
///     Settings associated with the tare tab.
/// </summary>
public class TareViewSettings : AppViewSettingsBase
{
    /// <summary>
    /// The view type the view factory matches to build a tare tab.
    /// </summary>
    public TareViewSettings()
        : base((int)AppViewType.Tare)
    {
    }

    public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o)
    {
        // Reads and writes lock on Key, so one settings object is never serialized by two threads
        // at once.
        lock (this.Key)
        {
            var helper = new FastSerializationReadHelper2(this.ObjectTypeId, this.Version, reader, log, this);
            var pass = helper.PreRead(out var thisVersion, out var thisByteCount);
            // The content is read only when the version and byte-count header passes, and the
            // result reports whether it did.
            if (pass)
            {
                this.FastReadContent(reader, log, thisVersion, thisByteCount, o);
                helper.PostRead();
            }

            return pass;
        }
    }

    public override void FastWrite(BinaryWriter writer, object o)
    {
        lock (this.Key)
        {
            var helper = new FastSerializationWriteHelper2(this.ObjectTypeId, this.Version, writer);
            helper.PreWrite();
            // The content goes between PreWrite and PostWrite, which frame it with the type id and
            // version that FastRead checks.
            this.FastWriteContent(writer, o);
            helper.PostWrite();
        }
    }

    private bool FastReadContent(BinaryReader reader, IFastSerializationLog log, byte thisVersion, int thisByteCount, object o)
    {
        return true;
    }

    private void FastWriteContent(BinaryWriter writer, object o)
    {
    }

    /// <summary>
    /// ObjectTypeId and Version are written into every stream; changing them can make previously
    /// saved settings unreadable.
    /// </summary>
    private short ObjectTypeId => 0;

    private byte Version => 1;

    /// <summary>
    ///     Connects the settings object to the physical tab.
    /// </summary>
    public void ConnectView(IAppView tab)
    {
        this.PhysicalView = tab;
    }

    /// <summary>
    ///     Disconnects the settings object from the physical tab. Useful so the garbage collector can kick the associative
    ///     object, if not already done.
    /// </summary>
    public void DisconnectView()
    {
        this.PhysicalView = null;
    }

}
