using System;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.Devices
{
    /// <summary>
    /// Devices classes registration
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poSchemaDeviceAttribute : poRegisterSchemaItemAttribute
    {
        public poSchemaDeviceAttribute(string domain, string name) : base(domain, name)
        {

        }
        protected override void Init(poSchemaItem item, Type t)
        {
            base.Init(item, t);
        }
    }
    /// <summary>
    /// Base class for devices. For registration of devices add the poSchemaDevice attribute.
    ///
    /// This separation allows do develop several device API for each device type
    /// with different capabilities and to assign this devices to a device by device
    /// interface. Other similar devices can use same Type of device interface. 
    /// </summary>
    public abstract class poDevice : IpoDevice, IpoAppContextInit
    {
        public IpoAppContext AppContext { get; private set; }
        #region device members
        public abstract string ID { get; }
        /// <summary>
        /// Device full description
        /// </summary>
        public abstract string Description { get; }
        public abstract poDeviceType DeviceType { get; }
        /// <summary>
        /// Opens a device setup form where device options can be adjusted
        /// </summary>
        /// <param name="adata"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public abstract byte[] OpenSetup(byte[] adata, poFormArgs args= null);
        /// <summary>
        /// Device category friendly name (generaly based on device type)
        /// </summary>
        public virtual string DeviceCategory
        {
            get { return poSys.SplitPascalCaseString(DeviceType.ToString()); }
        }
        /// <summary>
        /// Validate in a device
        /// </summary>
        /// <param name="id">Device configuration instance</param>
        /// <param name="name">Device configuration instance name</param>
        /// <param name="deviceType">Device type name</param>
        /// <param name="deviceID">Device ID</param>
        /// <param name="data">Device configuration instance data</param>
        /// <param name="isNew">true is configuration instance is new </param>
        /// <returns>A validation result</returns>
        public virtual poActionLogger Validate(string id, string name, string deviceType, string deviceID, byte[] data, bool isNew)
        {
            return new poActionLogger();
        }
        public virtual bool IsCompatible(string id)
        {
            return ID.Replace("{", "").Replace("}", "").ToUpper().Equals(id.ToUpper());
        }
        #endregion
        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            this.AppContext = appContext;
        }
    }
}
