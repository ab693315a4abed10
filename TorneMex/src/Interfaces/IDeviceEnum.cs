namespace TorneMex.Interfaces {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The driver's list of endpoints and their ports. Values are read and written by name, as
    /// IEndpointPropertyCtrl.GetPropKey does for endpoint properties; a value the driver does not
    /// know returns a failing HRESULT and null.
    /// </summary>
    [Guid("2F7C4A91-5B3E-4D08-A6E2-9C1D7B3F5E60")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDeviceEnum {

        /// <summary>
        /// The driver handles of every endpoint, render and capture, as an int array.
        /// </summary>
        int GetDeviceHandles(out object handles);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDeviceValue(int hDevice, string valueName, out object valueData);

        /// <summary>
        /// The port IDs of one endpoint, as a uint array.
        /// </summary>
        int GetPortIds(int hDevice, out object portIds);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPortValue(int hDevice, uint portId, string valueName, out object valueData);

        int SetPortValue(int hDevice, uint portId, string valueName, object valueData);

        /// <summary>
        /// The jack panels and port-map schemas of the machine, as XML: a portmap element naming
        /// its endpoint (device), with panel elements (loc, rows, cols) and schema elements of
        /// jack elements (port, panel, row, col), each jack listing its dev choices (name, loc,
        /// type, layout). A jack's colour is its port's.
        /// </summary>
        int GetPortMapLayout(out string layoutXml);
    }
}
