namespace ZaldeMex.DesktopApp.Classes
{
    public partial class SqlDbConnection
    {
        internal override bool CheckIfActive()
        {
            return this.getProductInfo(this._productType) == ConnectionStatusEnum.OK;
        }

        internal override void UpdateStatus()
        {
            this._active = this.getProductInfo(this._productType);
        }
    }
}
