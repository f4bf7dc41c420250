/*
 * Decides whether the application is registered or still in trial, using two encrypted files. A
 * license key is derived from the username and encrypted with eKey. The application counts as
 * registered when the key file decrypts to that same encrypted value. The trial file holds a tick
 * stamp, days left, licensed days and the license key, and is rewritten whenever the activation
 * dialog opens, so days left fall by the calendar days since the previous write.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using Microsoft.VisualBasic;

public sealed partial class TrialManager
{
	private string _licenseKey;
	private string _licenseKeyValue;
	private string _username;
	private string _keyFilename;
	private string _demoKeyFilename;
	private int _userLicensedDaysLeft;
	private int _userLicensedDays;
	private string _eKey;

	public TrialManager(string username, string keyFilename, string demoKeyFilename,
		int inUserLicensedDaysLeft, int inUserLicensedDays, string eKey)
	{
		// Username and eKey must be assigned before Initialize, because the license key and its
		// encrypted value are derived from them there.
		_username = username;
		_eKey = eKey;
		//
		// Initialize license check objects
		//
		Initialize();

		_userLicensedDaysLeft = inUserLicensedDaysLeft;
		_userLicensedDays = inUserLicensedDays;
		_keyFilename = keyFilename;
		_demoKeyFilename = demoKeyFilename;
	}

	/// <summary>
	/// Clears the status flags set here, except AppSuccess, which starts true. Then it builds the
	/// license key before its encrypted value, which depends on it.
	/// </summary>
	private void Initialize()
	{
		FeatureFlags.LaunchPurchasePage = false;
		FeatureFlags.AppRegistered = false;
		FeatureFlags.AppEmailed = false;
		FeatureFlags.AppTrialSuccess = false;
		FeatureFlags.AppTrialEnded = false;
		FeatureFlags.AppKilled = false;
		FeatureFlags.AppSuccess = true;
		FeatureFlags.AppTryAgain = false;
		FeatureFlags.AppLicenceExpired = false;
		CreateLicenseKey();
		CreateLicenseKeyValue();
	}

	private void CreateLicenseKey()
	{
		_licenseKey = Hashing.ToKeyString(Hashing.SimpleFormulaRun(FeatureFlags.ValueOf(_username), 10));
	}

	private void CreateLicenseKeyValue()
	{
		_licenseKeyValue = Hashing.MyEncrypt(_licenseKey, _eKey);
	}

	public ActivationResult PromptForActivation()
	{
		ActivationResult myResults = ActivationResult.NotActivated;
		if (CheckRegistered())
		{
			return ActivationResult.Registered;
		}
		// CalculateDaysLeft runs before DemoFile, so the dialog sees days left from the previous
		// stamp, and DemoFile then stores that result under the current time.
		ActivationForm f = new ActivationForm(_licenseKey, _licenseKeyValue, CalculateDaysLeft(), _userLicensedDays, _keyFilename);
		DemoFile();
		DialogResult drResult = f.ShowDialog();
		if (drResult == DialogResult.OK)
		{
			RegisterKey();
			myResults = ActivationResult.Registered;
		}
		else if (drResult == DialogResult.Retry)
		{
			// The trial file was just rewritten, so this second read sees a same-day stamp.
			// Example: 12 days stored, so TrialActive unless the licensed-day count has reached
			// zero.
			if (CalculateDaysLeft() <= 0 || _userLicensedDays <= 0)
			{
				myResults = ActivationResult.TrialExpired;
			}
			else
			{
				myResults = ActivationResult.TrialActive;
			}
		}
		return myResults;
	}

	private void RegisterKey()
	{
		TripleDesTextFile.WriteEncryptedText(_keyFilename, _licenseKeyValue);
	}

	private bool CheckRegistered()
	{
		// Registered only when the decrypted key-file text equals the encrypted license value for
		// this username and eKey.
		string savedLicenseKeyValue = TripleDesTextFile.ReadEncryptedText(_keyFilename);
		if (_licenseKeyValue == savedLicenseKeyValue)
		{
			return true;
		}
		return false;
	}

	private bool RegisteredStatus(out ActivationResult rsResults)
	{
		string sRegNum = TripleDesTextFile.ReadEncryptedText(_keyFilename);
		rsResults = ActivationResult.NotActivated;
		if ((_licenseKeyValue == sRegNum))
		{
			rsResults = ActivationResult.Registered;
			return true;
		}
		return false;
	}

	private int CalculateDaysLeft()
	{
		System.IO.FileInfo demoFileInfo = new System.IO.FileInfo(_demoKeyFilename);
		// With no trial file yet, one is created from the current days-left field, which is
		// returned unchanged.
		if ((!demoFileInfo.Exists))
		{
			DemoFile();
			return _userLicensedDaysLeft;
		}
		return GetDemoFile();
	}

	private void DemoFile()
	{
		try
		{
			DateTime dtNow = System.DateTime.Now;
			// Record layout is ticks|daysLeft|licensedDays|licenseKey, read back by GetDemoFile at
			// indexes 0 to 3.
			string demoKeyValue = dtNow.Ticks + "|";
			demoKeyValue = demoKeyValue + _userLicensedDaysLeft;
			demoKeyValue = demoKeyValue + "|";
			demoKeyValue = demoKeyValue + _userLicensedDays;
			demoKeyValue = demoKeyValue + "|";
			demoKeyValue = demoKeyValue + _licenseKey;

			TripleDesTextFile.WriteEncryptedText(_demoKeyFilename, demoKeyValue);
		}
		catch (Exception)
		{
			// A failed write removes any existing trial file, so the next check takes the no-file
			// path.
			if (System.IO.File.Exists(_demoKeyFilename))
			{
				System.IO.File.Delete(_demoKeyFilename);
			}
		}
	}

	private int GetDemoFile()
	{
		string demoKeyValue = TripleDesTextFile.ReadEncryptedText(_demoKeyFilename);
		//
		// Get Demo Key Values, this time into an array
		//
		char[] sChar = { '|' };
		string[] arrayDemoKeyValue = demoKeyValue.Split(sChar);
		// A record written for a different license key is ignored, and the days-left field is
		// returned as it stands.
		if ((_licenseKey == arrayDemoKeyValue[3]))
		{
			int howMany = Convert.ToInt32(arrayDemoKeyValue[1]);
			// A stored count of zero or less zeroes both counters and skips the date arithmetic.
			if (howMany <= 0)
			{
				_userLicensedDays = 0;
				_userLicensedDaysLeft = 0;
				return (0);
			}
			//
			// The Demo file has not been deleted
			// Get the date stamp from the demo file, and calulate the time difference between now and the stamped time
			// If the demo file has been created today, the time difference will be zero
			//
			DateTime dtDemoCreatedDate = new DateTime(Convert.ToInt64(arrayDemoKeyValue[0]));
			long dateDiff = DateAndTime.DateDiff(DateInterval.Day, dtDemoCreatedDate.Date, System.DateTime.Now.Date, FirstDayOfWeek.Saturday, FirstWeekOfYear.FirstFullWeek);
			howMany = Convert.ToInt32(arrayDemoKeyValue[1]);
			_userLicensedDays = Convert.ToInt32(arrayDemoKeyValue[2]);
			// Licensed days drop by one on every read of a matching record, whatever time has
			// passed.
			_userLicensedDays--;
			// Abs makes a stamp dated in the future count as elapsed days too. Example: 30 stored,
			// stamped five calendar days ago, gives 25 days left.
			dateDiff = Math.Abs(dateDiff);
			//
			// Decrement the demo file value by the amount of time difference
			//
			_userLicensedDaysLeft = (howMany - Convert.ToInt32(dateDiff));
		}
		return _userLicensedDaysLeft;
	}

	public string GetKeyFilePath()
	{
		return _keyFilename;
	}

	public void SetKeyFilePath(string inKeyFilename)
	{
		_keyFilename = inKeyFilename;
	}

	public string GetTrialFilePath()
	{
		return _demoKeyFilename;
	}

	public void SetTrialFilePath(string inDemoKeyFilename)
	{
		_demoKeyFilename = inDemoKeyFilename;
	}

	/// <summary>
	/// Reflects the trial file only once PromptForActivation has passed its registration check and
	/// called CalculateDaysLeft.
	/// </summary>
	public int GetDaysLeft()
	{
		return _userLicensedDaysLeft;
	}

	/// <summary>
	/// Option accessors use the shared FeatureFlags, so all instances see the same values, and
	/// constructing any instance resets them.
	/// </summary>
	public bool IsOptionNu()
	{
		return FeatureFlags.AppSuccess;
	}

	public void SetOptionNu(bool inAppSuccess)
	{
		FeatureFlags.AppSuccess = inAppSuccess;
	}

	public bool IsOptionNv()
	{
		return FeatureFlags.AppRegistered;
	}

	public void SetOptionNv(bool inAppRegistered)
	{
		FeatureFlags.AppRegistered = inAppRegistered;
	}

	public bool IsOptionOb()
	{
		return FeatureFlags.AppEmailed;
	}

	public void SetOptionOb(bool inAppEmailed)
	{
		FeatureFlags.AppEmailed = inAppEmailed;
	}

	public bool IsOptionNx()
	{
		return FeatureFlags.AppTrialEnded;
	}

	public void SetOptionNx(bool inAppExpired)
	{
		FeatureFlags.AppTrialEnded = inAppExpired;
	}

	public bool IsOptionNy()
	{
		return FeatureFlags.AppTryAgain;
	}

	public void SetOptionNy(bool inAppTryAgain)
	{
		FeatureFlags.AppTryAgain = inAppTryAgain;
	}

	public bool IsOptionNz()
	{
		return FeatureFlags.AppKilled;
	}

	public void SetOptionNz(bool inAppAppKilled)
	{
		FeatureFlags.AppKilled = inAppAppKilled;
	}

	public bool IsOptionOa()
	{
		return FeatureFlags.AppTrialSuccess;
	}

	public void SetOptionOa(bool inAppTrialSuccess)
	{
		FeatureFlags.AppTrialSuccess = inAppTrialSuccess;
	}

	/// <summary>
	/// Reads and writes the same AppEmailed flag as IsOptionOb and SetOptionOb.
	/// </summary>
	public bool IsOptionObCopy()
	{
		return FeatureFlags.AppEmailed;
	}

	public void SetOptionObCopy(bool inAppEmailed)
	{
		FeatureFlags.AppEmailed = inAppEmailed;
	}

	public bool IsOptionOc()
	{
		return FeatureFlags.AppLicenceExpired;
	}

	public void SetOptionOc(bool inLicenceExpired)
	{
		FeatureFlags.AppLicenceExpired = inLicenceExpired;
	}
}
