/*
 * Holds an id, a name, an optional version and a value, each behind a plain getter and setter pair
 * that stores or returns the field with no checks or conversion.
 */
namespace ZaldeMex.DesktopApp.Internal
{
    internal class SyncVersionEntry
    {
        private string id;
        
        private string name;

        /// <summary>
        /// Nullable, so it stays null until SetVersion is given a number, and SetVersion(null)
        /// clears it again.
        /// </summary>
        private long? version;

        private string value;

        public string GetId()
        {
            return this.id;
        }
    
        public void SetId(string a)
        {
            this.id = a;
        }
    
        public string GetName()
        {
            return this.name;
        }
    
        public void SetName(string a)
        {
            this.name = a;
        }
    
        public long? GetVersion()
        {
            return this.version;
        }
    
        public void SetVersion(long? a)
        {
            this.version = a;
        }
    
        public string GetValue()
        {
            return this.value;
        }
    
        public void SetValue(string a)
        {
            this.value = a;
        }
    }
}
