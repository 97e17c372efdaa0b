namespace MeridianDevicesServer {
    
    
    public partial class _Default {
    }
}
