namespace ZaldeMex.DesktopApp.Models
{
    public class ecCfgProfileQueryModel
    {
        public string ecProfileQueryID { get; set; }
    }
}
