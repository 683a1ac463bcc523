using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.GlobalResources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Principal;

namespace Fenvovia.Libs.Base.Scheduler
{
    /// <summary>
    /// Storage for Windows Scheduler Task
    /// </summary>
    [Serializable]
    public class poWinSchedulerStorageTask : poSchedulerStorageTaskBase, INotifyPropertyChanged
    {
        private poWinSchedulerUserType? _userType;
        private string _username;
        private string _actionName;
        private DateTime? _nextExecution;
        [NonSerialized]
        private string _password;

        private List<poWinSchedulerTriggerParamsBase> _winSchedulerTaskParams;

        /// <summary>
        /// Property yang akan disimpan di Scheduler Task.
        /// </summary>
        public List<poWinSchedulerTriggerParamsBase> WinSchedulerTaskParams
        {
            get { return _winSchedulerTaskParams; }
            set { _winSchedulerTaskParams = value; }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Constructor, menggunakan user Windows yang sedang aktif.
        /// </summary>
        public poWinSchedulerStorageTask()
        {
            WinSchedulerTaskParams = new List<poWinSchedulerTriggerParamsBase>();
            this.UserType = poWinSchedulerUserType.Current;
            this.Username = WindowsIdentity.GetCurrent().Name;
            this.IsDirty = true;
        }

        /// <summary>
        /// Selalu akan menghasilkan <see cref="poSchedulerTaskKind.Windows"/>
        /// </summary>
        public override poSchedulerTaskKind Kind
        {
            get { return poSchedulerTaskKind.Windows; }
        }

        /// <summary>
        /// Windows User Type atau Log in type yang digunakan ketika windows task di run.
        /// </summary>
        public poWinSchedulerUserType? UserType
        {
            get { return _userType; }
            set { SetField<poWinSchedulerUserType?>(ref _userType, value, "UserType"); }
        }

        /// <summary>
        /// Windows User name atau username yang akan digunakan jika <see cref="UserType" />
        /// == <see cref="poWinSchedulerUserType.UserCredential"/>
        /// </summary>
        public string Username
        {
            get { return _username; }
            set { SetField<string>(ref _username, value, "Username"); }
        }

        /// <summary>
        /// Nama aksi dari task.
        /// </summary>
        public override string ActionName
        {
            get
            {
                return _actionName;
            }
            set
            {
                SetField<string>(ref _actionName, value, "ActionName");
            }
        }

        /// <summary>
        /// Eksekusi task selanjutnya.
        /// </summary>
        public override DateTime? NextExecution
        {
            get
            {
                return _nextExecution;  
            }
            set
            {
                 SetField<DateTime?>(ref _nextExecution, value, "NextExecution");
            }
        }

        /// <summary>
        /// Windows Password yang akan digunakan jika <see cref="UserType" /> == 
        ///  <see cref="poWinSchedulerUserType.UserCredential"></see>
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { SetField<string>(ref _password, value, "Password");  }
        }

        internal override bool Invoke(poSchedulerTaskActionBase action, Dictionary<string, object> namedArgs, out Exception taskEx)
        {
            taskEx = null;
            var Repetition = 5;

            if (namedArgs.ContainsKey("SchedulerRepetition"))
            {
                Repetition = Convert.ToInt32(namedArgs["SchedulerRepetition"]);
            }

            if (NextExecution == null || NextExecution == DateTime.MinValue)
                NextExecution = DateTime.UtcNow;

            
            if (NextExecution > DateTime.UtcNow)
            {
                taskEx = new Exception(poResText.Global.PassInterval);
                return false;
            }

            poSys.WriteLog(poSysLogScale.Normal, "Windows Scheduler : {0},  Action: {1}", DateTime.Now, this.ActionName);

            try
            {
                NextExecution = NextExecution.Value.Add(TimeSpan.FromMinutes(Repetition));
                action.InvokeCore(this, namedArgs);
            }
            catch (Exception ex)
            {
                taskEx = ex;
                poSys.SilentException(ex);
                poSys.WriteLog(poSysLogScale.Normal, ex.Message);
            }

            return true;
        }

        /// <summary>
        /// Digunakan hanya oleh Framework.
        /// </summary>
        [NonSerialized]
        protected bool _DisableEvents;

        /// <summary>
        /// Penanda apakah data telah diubah.
        /// </summary>
        [NonSerialized]
        public bool IsDirty;

        /// <summary>
        /// Memanggil event perubahan data pada object ini.
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            var changed = PropertyChanged;
            if (changed != null)
            {
                IsDirty = true;
                changed(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Set the value of a private field, automatically trigger event <see cref="PropertyChanged" /> 
        /// if parameter <see cref="_DisableEvents" /> is false.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="field"></param>
        /// <param name="value"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            var OldValue = field;
            field = value;

            if (!Object.Equals(OldValue, value)) 
                IsDirty = true;

            if (!_DisableEvents)
                OnPropertyChanged(propertyName);

            return true;
        }

        /// <summary>
        /// Reenable event <see cref="PropertyChanged" /> yang sebelumnya di-disable. 
        /// Harus digunakan dengan hati-hati.
        /// </summary>
        public void EnableEvents()
        {
            _DisableEvents = false;
        }

        /// <summary>
        /// Disable event <see cref="PropertyChanged" /> sebelum diprocess dengan code lain. 
        /// Harus digunakan dengan hati-hati.
        /// </summary>
        public void DisableEvents()
        {
            _DisableEvents = true;
        }
    }
}
