namespace MeridianDevicesServer {
    
    
    public partial class About {
    }
}
