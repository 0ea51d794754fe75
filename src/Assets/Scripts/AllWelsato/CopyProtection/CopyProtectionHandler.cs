using UnityEngine;

namespace Welsato.CopyProtection
{
	public class CopyProtectionHandler : MonoBehaviour 
	{
		#region Constants
		public const string COPY_PROTECTION_API = "http://copyprotection.example/copy_protection/CopyProtection.php";
		#endregion

		#region Variables
		[SerializeField]
		private string _GameName;
		[SerializeField]
		private string _GameVersion;

		[SerializeField]
		private CopyProtectionCheckGUI _CPCheckPrefab;
		[SerializeField]
		private CodeInputPanelGUI _CodeInputPrefab;

		private static CopyProtectionHandler _Instance;
		#endregion

		
		#region MonoBehaviour methods		
		private void Start () 
		{
			// Added CopyProtection to game if user is new
			if (CustomPlayerPrefs.GetInt ("Welsato.CopyProtection.DeviceRegistered", 0) < 1)
				Instantiate (_CodeInputPrefab);
			else
				Instantiate(_CPCheckPrefab);
		}
		#endregion


		#region Properties
		private static CopyProtectionHandler Instance 
		{
			get
			{
				if(_Instance == null) _Instance = FindObjectOfType<CopyProtectionHandler>();
				return _Instance;
			}
		}

		public static string GameName 
		{
			get{return Instance._GameName;}
		}
		public static string GameVersion
		{
			get{return Instance._GameVersion;}
		}
		#endregion
	}
}
