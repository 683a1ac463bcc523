using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Helpers {
	public class poCustomizationServiceBase : poCustomizationService {
		public poCustomizationServiceBase() {}
		public poCustomizationServiceBase( Guid id, string description ) : base( id, description ) {}

		/// <summary>
		/// Get a customization specific to a user, customizations are identified by object key (what screen would use it) and a user's ID.
		/// A name is not used.
		/// </summary>
		/// <param name="userID">User's ID</param>
		public poCustomizationData GetByUserID( string objectKey, string userID ) {
			return GetOrDefault( objectKey, null, userID, null, null, null, "default" );
		}

		/// <summary>
		/// Save a customization specific to a user.  Customizations are identified by object key (what screen would use it) and the user's ID.  A name is not
		/// used.
		/// </summary>
		public void SaveByUserID( string objectKey, string userID, poCustomizationData data ) {
			Save( objectKey, null, userID, null, null, null, "default", data );
		}

		/// <summary>
		/// Save a customization specific to a user.  Customizations are identified by object key (what screen would use it) and the user's ID.  A name IS
		/// used.
		/// </summary>
		public void SaveByUserID( string objectKey, string userID, string name, poCustomizationData data ) {
			Save( objectKey, null, userID, null, null, null, name, data );
		}

		/// <summary>
		/// Delete a customization specific to a user.  Customizations are identified by object key (what screen would use it) and a user's ID.  A name
		/// is not used.
		/// </summary>
		/// <param name="userID">User's ID</param>
		public void DeleteByUserID( string objectKey, string userID ) {
			Delete( objectKey, null, userID, null, null, null, "default" );
		}

		/// <summary>
		/// Get a customization specific to a group, customizations are identified by object key (what screen would use it) and a group's ID.
		/// A name is not used.
		/// </summary>
		/// <param name="groupID">Group's ID</param>
		public poCustomizationData GetByGroupID( string objectKey, string groupID ) {
			return GetOrDefault( objectKey, groupID, null, null, null, null, "default" );
		}

		/// <summary>
		/// Save a customization specific to a group.  Customizations are identified by object key (what screen would use it) and the group's ID.  A name is not
		/// used.
		/// </summary>
		public void SaveByGroupID( string objectKey, string groupID, poCustomizationData data ) {
			Save( objectKey, groupID, null, null, null, null, "default", data );
		}

		/// <summary>
		/// Save a customization specific to a group.  Customizations are identified by object key (what screen would use it) and the group's ID.  A name is
		/// used.
		/// </summary>
		public void SaveByGroupID( string objectKey, string groupID, string name, poCustomizationData data ) {
			Save( objectKey, groupID, null, null, null, null, name, data );
		}

		/// <summary>
		/// Delete a customization specific to a group.  Customizations are identified by object key (what screen would use it) and a group's ID.  A name
		/// is not used.
		/// </summary>
		/// <param name="groupID">Group's ID</param>
		public void DeleteByGroupID( string objectKey, string groupID ) {
			Delete( objectKey, groupID, null, null, null, null, "default" );
		}

		/// <summary>
		/// Get a customization for everyone, this doesn't expect a group or user but just the object key to get the customization applied to the correct place.
		/// </summary>
		public poCustomizationData GetEveryone( string objectKey ) {
			return GetOrDefault( objectKey, null, Guid.Empty.ToString(), null, null, null, "default" );
		}

		/// <summary>
		/// Save a customization for everyone, this doesn't expect a group or user but just the object key to save the customization applied to the correct place.
		/// </summary>
		public void SaveEveryone( string objectKey, poCustomizationData data ) {
			Save( objectKey, null, Guid.Empty.ToString(), null, null, null, "default", data );
		}

		/// <summary>
		/// Save a customization for everyone, this doesn't expect a group or user but just the object key to save the customization applied to the correct place.
		/// Name must not be 'default'
		/// </summary>
		public void SaveEveryone( string objectKey, string name, poCustomizationData data ) {
			if( string.Compare( "default", name, true ) == 0 ) {
				throw new poException( poExceptionType.System, "Name must not be 'default'" );
			}

			Save( objectKey, null, Guid.Empty.ToString(), null, null, null, name, data );
		}

		/// <summary>
		/// Delete a customization that applies to everyone.  Customizations are identified by object key (what screen would use it).
		/// </summary>
		public void DeleteEveryone( string objectKey ) {
			Delete( objectKey, null, Guid.Empty.ToString(), null, null, null, "default" );
		}

		/// <summary>
		/// Get a list of customizations associated to the service
		/// </summary>
		public List<poCustomizationListItem> GetList() {
			List<poCustomizationListItem> result = new List<poCustomizationListItem>();

			foreach( Tuple<string, string, string, string, string, string, string> item in Customization.GetAll( ID ) ) {
				result.Add( new poCustomizationListItem {
					ObjectKey = item.Item1, UserID = item.Item2, GroupID = item.Item3, Key3 = item.Item4, Key4 = item.Item5, Key5 = item.Item6, Name = item.Item7
				} );
			}

			return result;
		}

		/// <summary>
		/// Get a list of customizations associated to the service based on an object key
		/// </summary>
		public List<poCustomizationListItem> GetList( string objectKey ) {
			List<poCustomizationListItem> result = new List<poCustomizationListItem>();

			foreach( Tuple<string, string, string, string, string, string, string> item in Customization.GetByObjectKey( ID, objectKey ) ) {
				result.Add( new poCustomizationListItem {
					ObjectKey = item.Item1, UserID = item.Item2, GroupID = item.Item3, Key3 = item.Item4, Key4 = item.Item5, Key5 = item.Item6, Name = item.Item7
				} );
			}

			return result;
		}

		/// <summary>
		/// Get a list of customizations associated to the service, but check for specific levels as well
		/// </summary>
		public List<poCustomizationListItem> GetList( string objectKey, string groupID, string userID ) {
			List<poCustomizationListItem> result = new List<poCustomizationListItem>();

			foreach( Tuple<string, string, string, string, string, string, string> item in Customization.GetVisible( ID, objectKey, groupID, userID ) ) {
				result.Add( new poCustomizationListItem {
					ObjectKey = item.Item1, UserID = item.Item2, GroupID = item.Item3, Key3 = item.Item4, Key4 = item.Item5, Key5 = item.Item6, Name = item.Item7
				} );
			}

			return result;
		}

		/// <summary>
		/// Determine if a customization exists.
		/// </summary>
		/// <param name="objectKey">Object Key that this customization is for.</param>
		/// <param name="groupID">Group's id</param>
		/// <param name="userID">User's id</param>
		/// <param name="key3">Used to [3] column for storing a custom value to associate</param>
		/// <param name="key4">Used to [4] column for storing a custom value to associate</param>
		/// <param name="key5">Used to [5] column for storing a custom value to associate</param>
		/// <param name="name">The name of the customization.  Provide default for the the default, custom names to do more than just the default
		///  customization</param>
		public bool Exists( string objectKey, string groupID, string userID, string key3, string key4, string key5, string name ) {
			return Customization.Exists( ID, objectKey, groupID, userID, key3, key4, key5, name );
		}

		/// <summary>
		/// Determine if any customizations exist for a service based on it's object key.
		/// </summary>
		/// <param name="objectKey">Object Key that this customization is for.</param>
		public bool HasAny( string objectKey ) {
			return Customization.HasObjectKey( ID, objectKey );
		}
	}
}
