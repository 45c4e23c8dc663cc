using UnityEngine;
using System;
using GarsaVik.HTTPService;
using System.Collections.Generic;
using GarsaVik.UserProfileInfo;
using SimpleJSON;

/// <summary>
/// @description : UserProperty class keeps the user settings in the player preferences
/// </summary>
public static class UserProperty
{
    private static string currentLeaugeName;       /*Store current league name*/
    #region Property

    /// <summary>
    /// @description : Sets sound setted by user setting in game
    /// </summary>
    public static bool IsSoundEnable
    {
        // A missing key reads as false, so sound starts off until the player turns it on. The
        // stored text is parsed by Convert.ToBoolean, so only "True" or "False" in any letter case
        // is accepted and anything else throws FormatException.
        get { return PlayerPrefs.HasKey("ISSOUND") && Convert.ToBoolean(PlayerPrefs.GetString("ISSOUND")); }
        // The setter also pauses or resumes all audio at once through AudioListener.pause, so
        // saving false silences the game immediately and not only on the next launch.
        set { PlayerPrefs.SetString("ISSOUND", value.ToString()); AudioListener.pause = !value; }
    }

    /// <summary>
    /// @description : Sets player name setted by user setting in game
    /// </summary>
    public static bool IsPlayerNameEnable
    {
        // A missing key reads as false, so player names are hidden until the player turns them on.
        get { return PlayerPrefs.HasKey("ISPLAYERNAME") && Convert.ToBoolean(PlayerPrefs.GetString("ISPLAYERNAME")); }
        set { PlayerPrefs.SetString("ISPLAYERNAME", value.ToString()); }
    }  

    /// <summary>
    /// @description : Sets click tracking setted by user setting in game
    /// </summary>
    public static bool IsClickTrackingEnabled
    {
        // Unlike sound and name display, a missing key reads as true, so click tracking is on
        // until the player stores false.
        get { return !PlayerPrefs.HasKey("clickTracking")  || Convert.ToBoolean(PlayerPrefs.GetString("clickTracking")); }
        set { PlayerPrefs.SetString("clickTracking", value.ToString()); }
    }   

    /// <summary>
    /// @description : Sets data collection setted by user setting in game
    /// </summary>
    public static bool IsDataCollectionEnabled
    {
        // A missing key reads as true, so data collection is on until the player stores false.
        get { return !PlayerPrefs.HasKey("dataCollection") || Convert.ToBoolean(PlayerPrefs.GetString("dataCollection")); }
        set { PlayerPrefs.SetString("dataCollection", value.ToString()); }
    }

    /// <summary>
    /// @description : Unlocking Screen Leagues
    /// </summary>
    public static string UnlocakedScreenLeagues
    {
        // Returns an empty string when nothing has been stored, because PlayerPrefs.GetString
        // falls back to "".
        get { return PlayerPrefs.GetString("UnlocakedScreenLeagues"); }
        // A null value throws NullReferenceException here because ToString is called on it.
        set { PlayerPrefs.SetString("UnlocakedScreenLeagues", value.ToString()); }
    }

    /// <summary>
    /// @description : Sets CurrentLeagueName currently in which league user have played
    /// </summary>
    public static string CurrentLeagueName
    {
        // Held only in memory and never written to PlayerPrefs, so it resets on each launch;
        // callers always get an empty string and never null.
        get { return currentLeaugeName == null ? string.Empty : currentLeaugeName; } 
        set { currentLeaugeName = value; }
    }

    /// <summary>
    /// @description : Gets or sets External UID for the Device
    /// </summary>
    public static string UDID_EXTERNAL
    {
        // Returns an empty string until a value has been stored.
        get { return PlayerPrefs.GetString("UDID_EXTERNAL"); }
        // A null value throws NullReferenceException here because ToString is called on it.
        set { PlayerPrefs.SetString("UDID_EXTERNAL", value.ToString()); }
    }
#endregion
}

namespace GarsaVik.UserProfileInfo
{
    /// <summary>
    ///  @description : web-services Request functions to get user profile/ set user profile data into server
    /// </summary>
    public sealed class SendUserProfileRequest
    {
        /// <summary>
        ///< @description  Gets the user profile data from web services.
        /// </summary>
        public static void GetUserProfile(UserProfileRequest uFR, HTTPResponseDelegate responseCB)
        {
            HTTPRequest hR = new HTTPRequest();
            // The request body travels in upRequest; the method enum tells HTTPManager which
            // request object to read.
            hR.upRequest = uFR;
            hR.requestMethod = HTTPRequestMethod.GET_USER_PROFILE;
            hR.requestType = HTTPRequestType.POST;
            hR.responseCB = responseCB;
            // All four requests go through HTTPManager with the same arguments, 50 and true, so a
            // change to one call should be weighed against the other three.
            HTTPManager.Instance.PostRequest(hR, 50, true);
            
        }

        /// <summary>
        ///< @description : Sets the user profile data from web services Ex: avatar/jersey/name/email/pushnotification.
        /// </summary>
        public static void SetUserProfile(SetUserProfileRequest suFR, HTTPResponseDelegate responseCB)
        {
            HTTPRequest hR = new HTTPRequest();
            // The body travels in supRequest, not upRequest, so the payload must sit in the field
            // that matches SET_USER_PROFILE.
            hR.supRequest = suFR;
            hR.requestMethod = HTTPRequestMethod.SET_USER_PROFILE;
            hR.requestType = HTTPRequestType.POST;
            hR.responseCB = responseCB;
            HTTPManager.Instance.PostRequest(hR, 50, true);
        }
        /// <summary>
        ///< @description : Gets the Team List from web services.
        /// </summary>
        public static void GetTeamList(UserProfileRequest tl, HTTPResponseDelegate responseCB)
        {
            HTTPRequest hR = new HTTPRequest();
            // The team list reuses UserProfileRequest, so it sends only the token, just as the
            // profile request does.
            hR.upRequest = tl;
            hR.requestMethod = HTTPRequestMethod.GET_TEAM_LIST;
            hR.requestType = HTTPRequestType.POST;
            hR.responseCB = responseCB;
            HTTPManager.Instance.PostRequest(hR, 50, true);
        }

        /// <summary>
        ///< @description : Gets the avatar list from web services
        /// </summary>
        public static void GetAvatarList(AvatarReq ar, HTTPResponseDelegate responseCB)
        {
            HTTPRequest hR = new HTTPRequest();
            // The avatar payload travels in arRequest, which carries the paging values.
            hR.arRequest = ar;
            hR.requestMethod = HTTPRequestMethod.GET_AVATAR_LIST;
            hR.requestType = HTTPRequestType.POST;
            hR.responseCB = responseCB;
            HTTPManager.Instance.PostRequest(hR, 50, true);   
        }
    }

    /// <summary>
    /// @description : For UserProfile Request,to take garsaVikToken
    /// </summary>
    public class UserProfileRequest
    {
        public string garsaVikToken;
        /// <summary>
        /// @description: Gets the garsaVikToken.
        /// </summary>
        public string GarsaVikToken
        {
            get { return garsaVikToken; }
            set { garsaVikToken = value; }
        }

        /// <summary>
        ///  @description : Gets the JSON of User profile Request.
        /// </summary>
        public String ToJSON
        {
            get
            {
                // Starts from an empty object, so a null token gives "{}" and no garsaVikToken key
                // at all.
                JSONNode obj = JSONNode.Parse("{}");
                if (garsaVikToken != null)
                {
                    // The key is written in camel case, "garsaVikToken", although
                    // SetUserProfileRequest keeps its field under the lower case name
                    // garsavikToken.
                    obj.Add("garsaVikToken", garsaVikToken);
                }
                return obj.ToString();
            }
        }
    }

    /// <summary>
    /// @description  : Provides getter setter for taking parameter for user profile data
    /// </summary>
    public class SetUserProfileRequest
    {
        public string garsavikToken;
        public string ftId;
        public string avId;
        public string tId;
        private string en; // emailNotification
        private string pn; //pushnotification
        private string ul; //lockscreen
        private string sd; //sound
        private string pln; //PlayerName
        /// <summary>
        // @description: Provides the i pro token.
        /// </summary>
        public string GarsaVikToken
        {
            get { return garsavikToken; }
            set { garsavikToken = value; }
        }

        /// <summary>
        // @description: Provides the favourite team id.
        /// </summary>
        public string FavTeamId
        {
            get { return ftId; }
            set { ftId = value; }
        }
        /// <summary>
        // @description: Provides the avatar id.
        /// </summary>
        public string AvatharId
        {
            get { return avId; }
            set { avId = value; }
        }

        /// <summary>
        // @description: Provides the team id.
        /// </summary>
        public string TeamId
        {
            get { return tId; }
            set { tId = value; }
        }

        /// <summary>
        // @description: Set the email notification.
        /// </summary>
        public string EmailNotification
        {
            get { return en; }
            set { en = value; }
        }

        /// <summary>
        // @description: Set the Push notification.
        /// </summary>
        public string PushNotification
        {
            get { return pn; }
            set { pn = value; }
        }

        /// <summary>
        // @description: Unlock the screen.
        /// </summary>
        public string UnlockScreen
        {
            get { return ul; }
            set { ul = value; }
        }

        /// <summary>
        // @description: Set the sound.
        /// </summary>
        public string Sound
        {
            get { return sd; }
            set { sd = value; }
        }
        /// <summary>
        // @description: Set the Player Name.
        /// </summary>
        public string PlayerName
        {
            get { return pln; }
            set { pln = value; }
        }

        /// <summary>
        // @description: To json format.
        /// </summary>
        public String ToJSON
        {
            get
            {
                // Each field is added only when it is not null, so unset fields are left out of
                // the body. An empty string is still sent.
                JSONNode obj = JSONNode.Parse("{}");

                if (garsavikToken != null)
                {
                    obj.Add("garsaVikToken", garsavikToken);
                }
                if (ftId != null)
                {
                    // The wire keys are short lower case names such as ftid, avid and tid, and
                    // they differ from the property names.
                    obj.Add("ftid", ftId);
                }
                if (avId != null)
                {
                    obj.Add("avid", avId);
                }
                if (tId != null)
                {
                    obj.Add("tid", tId);
                }
                // Flag values go out as strings just as the caller set them, with no change to
                // true/false or 0/1 here.
                if (EmailNotification != null)
                {
                    obj.Add("en", EmailNotification);
                }
                if (PushNotification != null)
                {
                    obj.Add("pn", PushNotification);
                }
                if (UnlockScreen != null)
                {
                    obj.Add("ul", UnlockScreen);
                }
                if (Sound != null)
                {
                    obj.Add("sd", Sound);
                }
                if (PlayerName != null)
                {
                    obj.Add("pln", PlayerName);
                }
                return obj.ToString();
            }
        }
    }

    /// <summary>
    /// @description : For UserProfile Response
    /// </summary>
    public class UserProfileResponse
    {
        private int win;
        private int loss;
        private int draw;
        private string accuracy;
        private string userName;
        private UserTeam favTeam;   /*Store User<Favt>*/
        private string partnerwallet;
        private string pcb;  /*Pick chip balance*/
        private double cb;      /*ChipBalance*/
        private string cturl;
        private string caurl;
        private List<TrophyUrl> alltrophyurlList;    /*List of trophy*/
        private List<AvatarUrlList> allavatharurlList;    /*List of avatar*/
        private List<UserTeam> afcTeam;    /*List of afc team*/
        private List<UserTeam> nfcTeam;    /*List of nfc team*/

        /// <summary>
        /// @description : Gets or sets Win in the match.
        /// </summary>
        public int Win
        {
            get { return win; }
            set { win = value; }
        }

        /// <summary>
        /// @description : Gets or sets Loss in the match.
        /// </summary>
        public int Loss
        {
            get { return loss; }
            set { loss = value; }
        }

        /// <summary>
        /// @description : Gets or sets Draw in the match.
        /// </summary>
        public int Draw
        {
            get { return draw; }
            set { draw = value; }
        }

        /// <summary>
        /// @description : Gets or sets Accuracy.
        /// </summary>
        public string Accuracy
        {
            get { return accuracy; }
            set { accuracy = value; }
        }

        /// <summary>
        /// @description : Gets or sets UserName.
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// @description : Gets or sets PartnerWallet.
        /// </summary>
        public string PartnerWallet
        {
            get { return partnerwallet; }
            set { partnerwallet = value; }
        }

        /// <summary>
        /// @description : Gets or sets JalvabexChipsBalance.
        /// </summary>
        public string JalvabexChipsBalance
        {
            get { return pcb; }
            set { pcb = value; }
        }

        /// <summary>
        /// @description : Gets or sets ChipsBalance.
        /// </summary>
        public double ChipsBalance
        {
            get { return cb; }
            set { cb = value; }
        }

        /// <summary>
        /// @description : Gets or sets CurrentTrophyUrl.
        /// </summary>
        public string CurrentTrophyUrl
        {
            get { return cturl; }
            set { cturl = value; }
        }

        /// <summary>
        /// @description : Gets or sets CurrentAvatharUrl.
        /// </summary>
        public string CurrentAvatharUrl
        {
            get { return caurl; }
            set { caurl = value; }
        }

        /// <summary>
        /// @description : Gets or sets FavTeam.
        /// </summary>
        public UserTeam FavTeam
        {
            get { return favTeam; }
            set { favTeam = value; }
        }

        /// <summary>
        /// @description : Gets AfcTeam
        /// </summary>
        public List<UserTeam> AFCTeam
        {
            get { return afcTeam; }
            set { afcTeam = value; }
        }

        /// <summary>
        /// @description : Gets NfcTeam
        /// </summary>
        public List<UserTeam> NFCTeam
        {
            get { return nfcTeam; }
            set { nfcTeam = value; }
        }

        /// <summary>
        /// @description : Gets TropyUrlList
        /// </summary>
        public List<TrophyUrl> TropyUrlList
        {
            get { return alltrophyurlList; }
            set { alltrophyurlList = value; }
        }

        /// <summary>
        /// @description : Gets AvatharList.
        /// </summary>
        public List<AvatarUrlList> AvatharList
        {
            get { return allavatharurlList; }
            set { allavatharurlList = value; }
        }

        /// <summary>
        /// @description : Parse the data in JSON formate
        /// </summary>
        public static UserProfileResponse JSONToUserProfile(string jsonData)
        {
            // Returns null for null input, and also when the parsed root is empty, so callers must
            // check for null.
            UserProfileResponse resObj = null;
            if (jsonData == null)
            {
                return resObj;
            }

            JSONNode rootNode = JSONNode.Parse(jsonData);
            // A body of "{}" counts as no profile and gives null instead of an object with default
            // values.
            if (rootNode != null && rootNode.Count > 0)
            {
                resObj = new UserProfileResponse();
                // Missing numeric fields leave Win, Loss and Draw at 0, and ChipsBalance at 0.0.
                if (rootNode["w"] != null)
                {
                    resObj.Win = rootNode["w"].AsInt;
                }
                if (rootNode["l"] != null)
                {
                    resObj.Loss = rootNode["l"].AsInt;
                }
                if (rootNode["d"] != null)
                {
                    resObj.Draw = rootNode["d"].AsInt;
                }
                if (rootNode["acc"] != null)
                {
                    resObj.Accuracy = rootNode["acc"].Value;
                }
                if (rootNode["displayName"] != null)
                {
                    resObj.UserName = rootNode["displayName"].Value;
                    // The display name is cached under "UN" before the SmartFox user variables are
                    // sent, because that call reads its name back from PlayerPrefs.
                    PlayerPrefs.SetString("UN", resObj.UserName);
                    // The avatar part of this update comes from the saved "AV" key. When "av2" is
                    // also in the reply, it is only stored further down, so this first call can
                    // still carry the old avatar; the second call below then sends both new
                    // values.
                    SFSAbstract.SFSManager.RequestHandler.UpdateUserVariables(PlayerPrefs.GetString("UN"), Constants.GetS3Path(Constants.S3PATH.Avatar) + PlayerPrefs.GetString("AV"), "nic");
                }
                if (rootNode["pw"] != null)
                {
                    resObj.PartnerWallet = rootNode["pw"].Value;
                }
                if (rootNode["pcb"] != null)
                {
                    resObj.JalvabexChipsBalance = rootNode["pcb"].Value;
                }
                if (rootNode["cb"] != null)
                {
                    resObj.ChipsBalance = rootNode["cb"].AsDouble;
                }
                if (rootNode["tp"] != null)
                {
                    resObj.CurrentTrophyUrl = rootNode["tp"].Value;
                }
                if (rootNode["av2"] != null)
                {
                    // The stored URL is the S3 avatar path plus the file name from the reply,
                    // while "AV" keeps only the bare file name so it can be joined to the path
                    // again later.
                    resObj.CurrentAvatharUrl = Constants.GetS3Path(Constants.S3PATH.Avatar) + rootNode["av2"].Value;
                    PlayerPrefs.SetString("AV", rootNode["av2"].Value);
                    // This sends the user variables a second time so the server sees the new
                    // avatar. When both fields come in one reply, two updates are sent.
                    SFSAbstract.SFSManager.RequestHandler.UpdateUserVariables(PlayerPrefs.GetString("UN"), Constants.GetS3Path(Constants.S3PATH.Avatar) + PlayerPrefs.GetString("AV"), "nic");
                }
                if (rootNode["tpl"] != null)
                {
                    // A missing or empty "tpl" array leaves TropyUrlList null, not an empty list,
                    // so callers must check for null before they loop over it.
                    JSONArray trophyurlJsonAry = rootNode["tpl"].AsArray;
                    if (trophyurlJsonAry != null && trophyurlJsonAry.Count > 0)
                    {
                        resObj.alltrophyurlList = new List<TrophyUrl>();
                        foreach (var dt in trophyurlJsonAry)
                        {
                            // Each element is turned back into text and parsed on its own; an
                            // element that parses to an empty object adds a null entry.
                            resObj.alltrophyurlList.Add(TrophyUrl.JSONToTropyUrl(dt.ToString()));
                        }
                    }
                }
                if (rootNode["al"] != null)
                {
                    // The same null-versus-empty rule as for trophies applies to AvatharList.
                    JSONArray avatharADAry = rootNode["al"].AsArray;
                    if (avatharADAry != null && avatharADAry.Count > 0)
                    {
                        resObj.allavatharurlList = new List<AvatarUrlList>();
                        foreach (var av in avatharADAry)
                        {
                            resObj.allavatharurlList.Add(AvatarUrlList.JSONToAvatharUrl(av.ToString()));
                        }
                    }
                }
                if (rootNode["teamslist"] != null)
                {
                    // The AFC and NFC arrays are read one at a time, so a reply that has
                    // "teamslist" with only one group fills only that list and leaves the other
                    // null.
                    JSONArray afcTeamAry = rootNode["teamslist"]["AFC"].AsArray;
                    if (afcTeamAry != null && afcTeamAry.Count > 0)
                    {
                        resObj.AFCTeam = new List<UserTeam>();
                        foreach (var afc in afcTeamAry)
                        {
                            resObj.AFCTeam.Add(UserTeam.JSONToFavTeam(afc.ToString()));
                        }
                    }
                    JSONArray nfcTeamAry = rootNode["teamslist"]["NFC"].AsArray;
                    if (nfcTeamAry != null && nfcTeamAry.Count > 0)
                    {
                        resObj.NFCTeam = new List<UserTeam>();
                        foreach (var nfc in nfcTeamAry)
                        {
                            resObj.NFCTeam.Add(UserTeam.JSONToFavTeam(nfc.ToString()));
                        }
                    }
                }

                if (rootNode["ft"] != null)
                {
                    // Filled only when "ft" is present; otherwise FavTeam stays null.
                    resObj.favTeam = UserTeam.JSONToFavTeam(rootNode["ft"].ToString());
                }
            }
            return resObj;
        }
    }

    /// <summary>
    /// @description : For Getting All Teams
    /// </summary>
    public class GetTeams
    {
        public List<UserTeam> teams;    /*List of team*/
        /// <summary>
        /// @description : Gets the UserTeam.
        /// </summary>
        public List<UserTeam> UserTeamList
        {
            get { return teams; }
            set { teams = value; }
        }

        /// <summary>
        /// @description : Parse Team List in JSON format
        /// </summary>
        public static GetTeams JSONToGetTeams(string jsonData)
        {
            // Returns null for null input or an empty root; an object without a usable "teams"
            // array returns an instance whose teams list is null.
            GetTeams resObj = null;
            if (jsonData == null)
            {
                return resObj;
            }

            JSONNode rootNode = JSONNode.Parse(jsonData);
            if (rootNode != null && rootNode.Count > 0)
            {
                resObj = new GetTeams();
                if (rootNode["teams"] != null)
                {
                    JSONArray teamAry = rootNode["teams"].AsArray;
                    if (teamAry != null && teamAry.Count > 0)
                    {
                        resObj.teams = new List<UserTeam>();
                        foreach (var dt in teamAry)
                        {
                            resObj.teams.Add(UserTeam.JSONToFavTeam(dt.ToString()));
                        }
                    }
                }
            }
            return resObj;
        }
    }

    /// <summary>
    /// @description :  For Getting User Team/FavouriteTeam
    /// </summary>
    public class UserTeam
    {
        private string id;
        private string name;
        private string location;
        private string abbrivation;
        private string colour;
        private string outlinecolour;
        private string jersyUrl;

        /// <summary>
        ///  @description : Gets or sets team Id
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        ///  @description : Gets or sets team name
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        ///  @description : Gets or sets team location
        /// </summary>
        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        ///  @description : Gets or sets team abbrivation
        /// </summary>
        public string Abbrivation
        {
            get { return abbrivation; }
            set { abbrivation = value; }
        }

        /// <summary>
        ///  @description : Gets or sets team colour
        /// </summary>
        public string Colour
        {
            get { return colour; }
            set { colour = value; }
        }

        /// <summary>
        ///  @description : Gets or sets team OutlineColour
        /// </summary>
        public string OutlineColour
        {
            get { return outlinecolour; }
            set { outlinecolour = value; }
        }

        /// <summary>
        ///  @description : Gets or sets team JersyUrl
        /// </summary>
        public string JersyUrl
        {
            get { return jersyUrl; }
            set { jersyUrl = value; }
        }

        /// <summary>
        /// @description : Parse "FavTeam" in JSON format
        /// </summary>
        public static UserTeam JSONToFavTeam(string jsonData)
        {
            UserTeam resObj = null;
            if (jsonData == null)
            {
                return resObj;
            }

            // Each field is read without a presence check, so a missing key gives whatever
            // SimpleJSON's Value returns for an absent node, not an exception.
            JSONNode rootNode = JSONNode.Parse(jsonData);
            if (rootNode != null && rootNode.Count > 0)
            {
                resObj = new UserTeam();
                resObj.Id = rootNode["tid"].Value;
                resObj.Name = rootNode["tn"].Value;
                resObj.Location = rootNode["tl"].Value;
                resObj.Abbrivation = rootNode["ta"].Value;
                resObj.Colour = rootNode["tc"].Value;
                resObj.OutlineColour = rootNode["oc"].Value;
                // Only the jersey is guarded, so JersyUrl stays null when "tj2" is missing and is
                // never set to the bare path.
                if (rootNode["tj2"] != null)
                {
                    // The value is the S3 jersey path plus the file name from "tj2".
                    resObj.JersyUrl = Constants.GetS3Path(Constants.S3PATH.Jersey) + rootNode["tj2"].Value;
                }
            }
            return resObj;
        }
    }

    /// <summary>
    /// @description : For Getting TrophyUrl List
    /// </summary>
    public class TrophyUrl
    {
        private string id;
        private string turl;  /*To store thumbnail url*/
        private string url;   /*To store normal url of trophy*/
        private string title;
        private string state;
        private string description;

        /// <summary>
        /// @description : Gets Id
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// @description : Gets ThumbnailUrl
        /// </summary>
        public string ThumbnailUrl
        {
            get { return turl; }
            set { turl = value; }
        }

        /// <summary>
        /// @description : Gets EnlargeUrl
        /// </summary>
        public string EnlargeUrl
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// @description : Gets Title
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// @description : Gets State 
        /// </summary>
        public string State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// @description : Gets Description
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// @description : Parse TrophyUrl in JSON format
        /// </summary>
        public static TrophyUrl JSONToTropyUrl(string jsonData)
        {
            TrophyUrl resObj = null;
            if (jsonData == null)
            {
                return resObj;
            }

            JSONNode rootNode = JSONNode.Parse(jsonData);
            if (rootNode != null && rootNode.Count > 0)
            {
                resObj = new TrophyUrl();
                // Like UserTeam, every field is read without a presence check.
                resObj.id = rootNode["id"].Value;
                resObj.url = rootNode["url"].Value;
                resObj.turl = rootNode["turl"].Value;
                resObj.title = rootNode["title"].Value;
                // The trophy state comes from the "wt" key and not from a key named "state".
                resObj.state = rootNode["wt"].Value;
                resObj.description = rootNode["desc"].Value;
            }
            return resObj;
        }
    }

    /// <summary>
    /// @Provides the avatar list request
    /// </summary>
    public class AvatarReq
    {
        private string garsavikToken;
        private int curtset;
        private int itemsPerSet;

        /// <summary>
        ///  @Provides the GarsaVik Token
        /// </summary>
        public string GarsavikToken
        {
            get { return garsavikToken; }
            set { garsavikToken = value; }
        }

        /// <summary>
        ///  @Provides the Current Set
        /// </summary>
        public int CurrentSet
        {
            get { return curtset; }
            set { curtset = value; }
        }

        /// <summary>
        ///  @Provides the Items Per Set
        /// </summary>
        public int ItemsPerSet
        {
            get { return itemsPerSet; }
            set { itemsPerSet = value; }
        }

        /// <summary>
        ///  @Provides the JSON of the avatar request
        /// </summary>
        public String ToJSON
        {
            get
            {
                JSONNode obj = JSONNode.Parse("{}");

                if (garsavikToken != null)
                {
                    obj.Add("garsaVikToken", garsavikToken);
                }
                // The paging values go out as strings under "pn" and "ic". Both are always sent,
                // so an unset request sends "0" and "0".
                obj.Add("pn", curtset.ToString());
                obj.Add("ic", itemsPerSet.ToString());

                return obj.ToString();
            }
        }
    }

    /// <summary>
    /// @desc to get Avathar to be displayed
    /// </summary>
    public class AvatarRes
    {
        private int isNext;
        private string uri;
        private List<AvatarUrlList> avatarlist;

        /// <summary>
        /// Get and Set isNext
        /// </summary>
        public int IsNext
        {
            get { return isNext; }
            set { isNext = value; }
        }

        /// <summary>
        /// Get and Set URI
        /// </summary>
        public string URI
        {
            get { return uri; }
            set { uri = value; }
        }

        /// <summary>
        /// Get and Set AvatharUrlList
        /// </summary>
        public List<AvatarUrlList> AvatharUrlList
        {
            get { return avatarlist; }
            set { avatarlist = value; }
        }

        /// <summary>
        /// Parse Avathar Resopnse in JSON formate
        /// </summary>
        public static AvatarRes JSONToAvatarResp(string jsonData)
        {
            AvatarRes resObj = null;
            if (jsonData == null)
            {
                return resObj;
            }

            JSONNode rootNode = JSONNode.Parse(jsonData);
            if (rootNode != null && rootNode.Count > 0)
            {
                resObj = new AvatarRes();

                // Read without a presence check, so a missing "npn" gives IsNext as whatever
                // SimpleJSON's AsInt yields for an absent node. Callers can use it to decide
                // whether to ask for another set.
                resObj.isNext = rootNode["npn"].AsInt;
                // URI is never filled by this parser, so it stays null.
                if (rootNode["al"] != null)
                {
                    // A missing or empty "al" array leaves AvatharUrlList null.
                    JSONArray avatharAry = rootNode["al"].AsArray;
                    if (avatharAry != null && avatharAry.Count > 0)
                    {
                        resObj.avatarlist = new List<AvatarUrlList>();
                        foreach (var av in avatharAry)
                        {
                            resObj.avatarlist.Add(AvatarUrlList.JSONToAvatharUrl(av.ToString()));
                        }
                    }
                }
            }
            return resObj;
        }
    }

    /// <summary>
    /// To Generate a list of Avatar Url
    /// </summary>
    public class AvatarUrlList
    {
        private string id;
        private string url;

        /// <summary>
        /// Get and Set Id
        /// </summary>  
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Get and Set URL
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// To Generate an Avathar Response into a given format
        /// </summary>
        public static AvatarUrlList JSONToAvatharUrl( string jsonData)
        {
            AvatarUrlList resObj = null;
            if (jsonData == null)
            {
                return resObj;
            }

            JSONNode rootNode = JSONNode.Parse(jsonData);
            if (rootNode != null && rootNode.Count > 0)
            {
                resObj = new AvatarUrlList();
                // The url is kept exactly as it arrives; unlike CurrentAvatharUrl in the profile
                // reply, no S3 path is put in front of it.
                resObj.id = rootNode["id"].Value;
                resObj.url = rootNode["url"].Value;
            }
            return resObj;
        }
    }
}
