/*
 * Holds an encrypted password and encrypted data together so they can be passed as one value.
 */
namespace Fenvovia.Libs.Base.Helpers;


public class poCryptoAsymmetricData {
	public string EncryptedData;
	public string EncryptedPassword;

	public poCryptoAsymmetricData(string encryptedPassword, string encryptedData) {
		EncryptedData = "";
		EncryptedPassword = "";

		EncryptedData = encryptedData;
		EncryptedPassword = encryptedPassword;
	}
}
