/// <summary>
/// A plain data record of a device's names, ID and protocol number.
/// </summary>
public class InfoDeviceUsb
{
    public string productName;
    public int deviceID;
    public int deviceProtocol;
    public string deviceName;
    public string manufactureName;
}
