using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Applicable for Privacy Agreement users who need to check if their multi-language snippet has been changed and they need to show updated version to their users.
/// </summary>
public class PrivacySync : MonoBehaviour
{
	/// <summary>
	/// Contains possible <c>PrivacySync</c> operation responses.
	/// </summary>
	public enum ResponseCode
	{
		/// <summary>
		/// Error during network request. Indicates network issues resulted in request failure, bad address, etc.
		/// </summary>
		NetworkError,
		/// <summary>
		/// Server reported that it can't find multi-language snippet version on the page or server responded with error.
		/// </summary>
		VersionNotFound,
		/// <summary>
		/// Multi-language snippet has been changed. So you need to show agreement to your users
		/// if they haven't seen current multi-language snippet version yet.
		/// </summary>
		PrivacyUpdated,
		/// <summary>
		/// Multi-language snippet hasn't been changed, no action needed from your side.
		/// </summary>
		PrivacyNotChanged
	}

	/// <summary>
	/// Sets the method with (<see cref="ResponseCode"/> code) signature that will be used as a callback on <see cref="PrivacySync.Check"/> operation completion.
	/// </summary>
	/// <param name="handler">Method with (<see cref="ResponseCode"/> code) signature to process the response.</param>
	public void OnResponse(Action<ResponseCode> handler)
	{
		if (handler == null)
		{
			throw new Exception("Handler can't be null.");
		}

		// Handlers are added with +=, so each call appends another subscriber and all of them
		// receive every response; the same method registered twice is invoked twice.
		_onResponseHandler += handler;
	}

	/// <summary>
	/// Performs network check and notifies your response handler when operation completed.
	/// Compares local and server values to determine if multi-language snippet has been changed.
	/// To subscribe for responses please use <see cref="OnResponse"/> method.
	/// </summary>
	public void Check()
	{
		UpdateDefaults();
		// Defaults are raised before the request starts, so the comparison in LoadContent always
		// sees a stored date no earlier than the integrated one.
		StartCoroutine(LoadContent());
	}

	static Action<ResponseCode> _sharedResponseHandler;
	/// <summary>
	/// Stored value uses the dd.MM.yyyy form that StringToDate parses; any other form makes
	/// ParseExact throw.
	/// </summary>
	readonly string PREFERENCES_KEY = "PrivacyPolicy.LocalVersionDate";
	readonly DateTime INTEGRATED_PRIVACY_DATE = new DateTime(2018, 5, 25);
	readonly string URL = "https://privacy.example/";
	readonly string VERSION_PATTERN = @"<p>Last updated: (.+)</p>";

	/// <summary>
	/// Starts as a no-op delegate so Invoke works even when no handler has been registered.
	/// </summary>
	Action<ResponseCode> _onResponseHandler = (a) => { return; };

	private void UpdateDefaults()
	{
		// A missing key falls back to 01.01.2000, which is earlier than the integrated date and so
		// gets replaced.
		if (StringToDate(PlayerPrefs.GetString(PREFERENCES_KEY, "01.01.2000")).Date < INTEGRATED_PRIVACY_DATE.Date)
		{
			// Update stored version date to fit version integrated in this release and avoid unnecessary messages to your users
			PlayerPrefs.SetString(PREFERENCES_KEY, DateToString(INTEGRATED_PRIVACY_DATE));
			PlayerPrefs.Save();
		}
	}

	private IEnumerator LoadContent()
	{
		using UnityWebRequest request = UnityWebRequest.Get(URL);
		yield return request.SendWebRequest();

		if (request.isNetworkError || request.isHttpError)
		{
			_onResponseHandler.Invoke(ResponseCode.NetworkError);
		}
		else
		{
			if (request.responseCode == 200)
			{
				var content = request.downloadHandler.text;
				Match match = Regex.Match(content, VERSION_PATTERN);
				// Group 1 is the captured date text after "Last updated: ".
				if (match.Success && match.Groups.Count >= 1)
				{
					string parsedRemoteValue = match.Groups[1].ToString();
					// The page text must be in dd.MM.yyyy form, for example 25.05.2018; otherwise
					// ParseExact throws inside the coroutine and no response is delivered.
					DateTime remoteVersion = StringToDate(parsedRemoteValue);
					DateTime localVersion = StringToDate(PlayerPrefs.GetString(PREFERENCES_KEY));
					if (localVersion.Date < remoteVersion.Date)
					{
						// The raw matched text is stored, so the next check compares against this
						// exact server date and reports PrivacyNotChanged until the page date
						// moves later.
						PlayerPrefs.SetString(PREFERENCES_KEY, parsedRemoteValue);
						PlayerPrefs.Save();
						_onResponseHandler.Invoke(ResponseCode.PrivacyUpdated);
					}
					else
					{
						_onResponseHandler.Invoke(ResponseCode.PrivacyNotChanged);
					}
				}
				else
				{
					_onResponseHandler.Invoke(ResponseCode.VersionNotFound);
				}
			}
			else
			{
				_onResponseHandler.Invoke(ResponseCode.NetworkError);
			}
		}
	}

	private string DateToString(DateTime date)
	{
		// 25 May 2018 gives "25.05.2018".
		return String.Format("{0:D2}.{1:D2}.{2:D4}", date.Day, date.Month, date.Year);
	}

	private DateTime StringToDate(string date)
	{
		return DateTime.ParseExact(date, "dd.MM.yyyy", null);
	}
}
