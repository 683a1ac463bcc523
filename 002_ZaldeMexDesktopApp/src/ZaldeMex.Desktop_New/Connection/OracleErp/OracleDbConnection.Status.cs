namespace ZaldeMex.DesktopApp.Classes
{
    public partial class OracleDbConnection
    {
        internal override bool CheckIfActive()
        {
            return ValidateProduct(_productType) == ConnectionStatusEnum.OK;
        }

        internal override void UpdateStatus()
        {
            _active = ValidateProduct(_productType);
        }
    }
}
