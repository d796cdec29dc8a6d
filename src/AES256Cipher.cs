/*
 * Converts strings to and from Base64 text using AES in CBC mode with PKCS7 padding, keyed from a
 * fixed string field. AES_encrypt turns UTF-8 text into Base64 ciphertext and AES_decrypt reverses
 * it, so both must build the cipher with the same settings.
 */
using System.Security.Cryptography;
using System.IO;
using System;
using System.Text;

public class AES256Cipher {
	private static string XMLSecurityKey = "PLACEHOLDER_AES256_KEY_32_BYTES!";
	
	public static string AES_encrypt (String Input) {
		//初期化
		var AES = new RijndaelManaged ();
		AES.KeySize = 256;
		AES.BlockSize = 128;
		AES.Mode = CipherMode.CBC;
		AES.Padding = PaddingMode.PKCS7;
		// The key is the UTF-8 bytes of the field, and a KeySize of 256 needs exactly 32 of them.
		AES.Key = Encoding.UTF8.GetBytes (XMLSecurityKey);
		AES.IV = new byte[16];
		
		//暗号化
		var encrypt = AES.CreateEncryptor (AES.Key, AES.IV);
		byte [] xBuff = null;
		
		using (MemoryStream ms = new MemoryStream ()) {
			using (CryptoStream cs = new CryptoStream (ms, encrypt, CryptoStreamMode.Write)) {
				byte [] xXml = Encoding.UTF8.GetBytes (Input);
				cs.Write (xXml, 0, xXml.Length);
			}
			// The array is read only after the CryptoStream is disposed, because disposing writes
			// the final padded block into the MemoryStream.
			xBuff = ms.ToArray ();
		}
		return Convert.ToBase64String (xBuff);
	}
	
	public static string AES_decrypt (String Input) {
		//初期化
		var AES = new RijndaelManaged ();
		AES.KeySize = 256;
		AES.BlockSize = 128;
		AES.Mode = CipherMode.CBC;
		AES.Padding = PaddingMode.PKCS7;
		AES.Key = Encoding.UTF8.GetBytes (XMLSecurityKey);
		AES.IV = new byte[16];
		
		//復号化
		var decrypt = AES.CreateDecryptor ();
		byte [] xBuff = null;
		using (MemoryStream ms = new MemoryStream ()) {
			using (CryptoStream cs = new CryptoStream (ms, decrypt, CryptoStreamMode.Write)) {
				byte [] xXml = Convert.FromBase64String (Input);
				cs.Write (xXml, 0, xXml.Length);
			}
			xBuff = ms.ToArray ();
		}
		return Encoding.UTF8.GetString (xBuff);
	}
	
}
