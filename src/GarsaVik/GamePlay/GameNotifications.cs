/*
 * Defines short string codes for kinds of game notification, and a notification object that can be
 * built from a JSON message. JSONToGameNotifications fills the key, header, message, duration,
 * sound and alert text from the JSON. It stamps the local receive time in DateTime ticks. The
 * timer, promotion image, ribbon text, close listener, game info, marketing notification and IsRsd
 * flag are not read from the JSON. They are only set through their properties.
 */
using GarsaVik.GameData;
using GarsaVik.Notifications;
using SimpleJSON;
using System;

namespace GarsaVik.GamePlay
{
    /// <summary>
    /// Holds only constants, so it is used through its type name and never needs an instance.
    /// </summary>
    public sealed class GameNotificationKey
    {
        public const string REFUND = "REFUND";
        public const string CANCELGAME = "CANCEL";
        public const string MARKETING = "MAR";
        public const string FREEZE = "FRZ";
        public const string PLAYER_CHANGE = "PCN";
        public const string POPUP_PICKS = "POPUP";
        public const string PUNT_RETURN_PICKS = "PRP";
        public const string KICK_RETURN_PICKS = "KRP";
        public const string PUNT_RETURN = "PR";
        public const string KICK_RETURN = "KR";
        public const string GAME_START_COUNTER = "GSTR";
        public const string PROP_PICKS_UPDATE = "PPUN";
        public const string GAME_INFO = "GINFO";
        public const string GAME_STOP = "STP";
        public const string NOCHP = "NOCHP";
        public const string OPT = "OPT";
     
    }

    /// <summary>
    /// Holds one notification's display data. Every member is a plain field behind a get/set
    /// property, except for the static parser.
    /// </summary>
    public class GameNotifications
    {
        private string key;
        private int timer;
        private string header;
        private string msg;
        private GameNotificationsPopupClosed listener;
        private int showDuration;
        private string sound;
        private string promotionImg;
        private string ribbonTxt;
        /// <summary>
        /// Holds DateTime.Now.Ticks at parse time, counted in 100-nanosecond units of local time.
        /// </summary>
        private long recvTime;
        private UserGame gameInfo;
        private string alertMsg;
        private GarsaVik.Notifications.Notification mar;
        /// <summary>
        /// Starts false and is never set by the parser.
        /// </summary>
        private bool isRsd = false;

        public GameNotifications()
        {
        }

        public string RibbonTxt {
            get { return ribbonTxt; }
            set { ribbonTxt = value; }
        }
	


        public int Timer {
            get { return timer; }
            set { timer = value; }
         }

        public string PromotionImg
        {
            get { return promotionImg; }
            set { promotionImg = value; }
        }

      

        public string Key {
            get {return key;}
            set {key = value;}
         }
	
        public string Header
        {
            get { return header; }
            set { header = value; }
        }
	

        public string Msg {
            get {return msg;}
            set {msg = value;}
         }

        public int ShowDuration
        {
            get { return showDuration; }
            set { showDuration = value; }
        }

        public string Sound
        {
            get { return sound; }
            set { sound = value; }
        }

        public GameNotificationsPopupClosed PopupCloseListener
        {
            get { return listener; }
            set { listener = value; }
        }
        /// <summary>
        /// Values are ticks, so the difference between two of them is in 100-ns units: a difference
        /// of 10,000,000 equals one second.
        /// </summary>
        public long NotifRecvTime
        {
            get { return recvTime; }
            set { recvTime = value; }

        }
        
        public UserGame GameInfo
        {
            get
            {
                return gameInfo;
            }

           set
           {
                gameInfo = value;
           }

       }

       public string AlertMsg
        {
            get
            {
                return alertMsg;
            }

            set
            {
                alertMsg = value;
            }

        }
        
        public Notification Marketing
        {
             get
             {
                return mar;
             }
            
            set
            {
                mar = value;
            }
        }

        public bool IsRsd
        {
            get
            {
                return isRsd;
            }

            set
            {
                isRsd = value;
            }
        }

        /// <summary>
        /// Returns null when the input is null, has length 0, or does not parse to a root node.
        /// Otherwise it always returns a new object, even if the expected keys are absent.
        /// </summary>
        public static GameNotifications JSONToGameNotifications(string jsonData)
        {
            GameNotifications notifications = null;
            if (jsonData == null || jsonData.Length <= 0)
            {
                return notifications;
            }

            JSONNode rootNode = JSON.Parse(jsonData);
            if (rootNode != null)
            {
                notifications = new GameNotifications();
                // These strings are read directly with Value, with no null check on the node.
                notifications.Key = rootNode["key"].Value;
                notifications.Header = rootNode["header"].Value;
                notifications.Msg = rootNode["msg"].Value;
                // "dur" is read as an integer through SimpleJSON's AsInt.
                notifications.ShowDuration = rootNode["dur"].AsInt;
                notifications.Sound = rootNode["sound"].Value;
                // Sets the backing field directly, which has the same effect as the NotifRecvTime
                // setter, and records when this parse ran.
                notifications.recvTime = DateTime.Now.Ticks;
                // The "alert" value is read with SimpleJSON's explicit string conversion instead
                // of .Value.
                notifications.AlertMsg = (string)rootNode["alert"];
            }
            return notifications;
        }
    }
}
