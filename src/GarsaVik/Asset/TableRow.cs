/*
 * Serializable groups of NGUI widget references, so a component can show several related labels,
 * sprites and buttons as one nested field in the Unity inspector. The classes hold no logic; they
 * only nest into one another. TeamHeaderData is built from TeamLabel, DateTimeLabel and
 * ButtonLabel. SpriteTextLabel is built from HighLightLabel and HighLightSprite, ToggleItem from
 * HighLightLabel and SpriteTextLabel, and ToggleGroup is a list of ToggleItem.
 */
using UnityEngine;
using SFSAbstract;

namespace GarsaVik.Asset
{
    #region Battle Dialog List

    [System.Serializable]
    public class TeamLabel
    {
        public UILabel MainHeading;
        public UISprite BgSprite;
        public UISprite ChevSprite;
        public UILabel SubHeading;
    }

    [System.Serializable]
    public class TeamHeaderData
    {
        public TeamLabel HomeTeam;
        public TeamLabel AwayTeam;
        public DateTimeLabel GameBeginDate;
        public DateTimeLabel GameBeginTime;
        public ButtonLabel Join_CreateBotton;
    }

    [System.Serializable]
    public class DateTimeLabel
    {
        public UILabel DateTime;
        public DateTimeFormat Format;
        public string CustomFormatString;        
    }

    [System.Serializable]
    public class CurrencyLabel
    {
        public UILabel CurrencyItem;        
    }



    [System.Serializable]
    public class ButtonLabel
    {
        public UILabel Label;
        public UIButton Button;
    }


    [System.Serializable]
    public class CustomLabel
    {
        public UILabel CustomLabelItem;        
    }

    [System.Serializable]
    public class SpriteTextLabel
    {
        public HighLightLabel UnlimitedTxtLabel;
        public HighLightLabel TxtLabel;
        public HighLightSprite Sprite;     
    }

    [System.Serializable]
    public class UnLimitedNoofLabel
    {
        public GameObject unlimitedGo;
        public GameObject noofLabel;        
    }

    [System.Serializable]
    public class GameModeLabel
    {
        public UILabel text;
        public UISprite PrivateSprite;
        public UISprite PublicSprite;
    }

    [System.Serializable]
    public class AppIcon
    {
        public UI2DSprite Icon1;
        public UI2DSprite Icon2;
    }

    [System.Serializable]
    public class HeaderTypeText
    {
        public UILabel PlaymodeText;
        public UISprite Sprite;        
    }

    [System.Serializable]
    public class PlayerCountLabel
    {
        public UILabel CurrPlayerCount;
        public UILabel TotalPlayerCount;
    }
    #endregion




    #region Toggle
    [System.Serializable]
    public class ToggleData
    {
        /// <summary>
        /// Type sits beside one slot each for a string, an int and a float; nothing in these
        /// classes ties a slot to a particular Type value.
        /// </summary>
        public UIToggleItemType Type;
        public string StringValue;
        public int IntValue;
        public float FloatValue;
    }

    [System.Serializable]
    public class HighLightLabel
    {
        public UILabel TxtLabel;
        public UILabel HighLightLabelTxt;
    }

    [System.Serializable]
    public class HighLightSprite
    {
        public UISprite SpriteItem;
        public UISprite HighLightItem;
    }

    [System.Serializable]
    public class ToggleItem
    {
        public UIToggle UIToggle;
        public HighLightLabel TxtLabel;
        public SpriteTextLabel SpriteLabel;
        public UIToggleItem ToggleComponent;
    }

    [System.Serializable]
    public class ToggleGroup
    {
        /// <summary>
        /// The list stays null when a ToggleGroup is made with new in code; Unity's serializer
        /// fills it when the object is loaded from a scene or prefab.
        /// </summary>
        public System.Collections.Generic.List<ToggleItem> ToggleGroupItems;
    }
    #endregion


    [System.Serializable]
    public class LazySprite
    {
        public UI2DSprite SpriteItem;
        public GameObject LoadingAnim;
    }
}
