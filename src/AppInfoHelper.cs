/*
 * Plain data holders with no logic beyond construction and cloning: a request wrapper carrying a
 * string-keyed parameter dictionary, purchase and in-app result records, app version info, a
 * response status with an int-keyed info map, a wrapper around a respons object, leaderboard
 * reward and news records, a leaderboard aggregate, and a weapon catalogue keyed by string. The
 * types share no state and need no call order; other code fills them field by field. Constructors
 * only create the collections and defaults that callers would otherwise have to null-check, so any
 * field not named there starts at its type's default (0, null, false or default(DateTime)).
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Security.Cryptography;
/// <summary>
/// Carries a set of named parameters; values are typed as object, so readers must cast each one
/// back to the type that was stored.
/// </summary>
public class request
{
    public Dictionary<string, object> call_params;
    public request()
    {
        // Created empty up front so callers can add parameters at once; Dictionary.Add throws on a
        // key already present, while the indexer overwrites it.
        call_params = new Dictionary<string, object>();
    }
}

/// <summary>
/// Every field is public and unvalidated; purchaseTime is a long, so a millisecond-sized count fits
/// without overflow.
/// </summary>
public class Purchase
{
    public string orderId;
    public string packageName;
    public string productId;
    public long purchaseTime;
    public int purchaseState;
    public string developerPayload;
    public string purchaseToken;
}

/// <summary>
/// gold is an int while CashInHand is a double, so the two amounts are not interchangeable without
/// conversion.
/// </summary>
public class InAppResponseBO
{
    public long gangId;
    public string status;
    public int gold;
    public double CashInHand;
}
#region Model Classes

/// <summary>
/// Each value sits in a private field behind a plain get/set property that stores and returns it
/// unchanged.
/// </summary>
public class AppInfo
{
    #region Instance Variables
    private int _appId;


    private int _appType;


    private int _latestBuildNumber;


    private string appURL;

    private string _isUpdateAvailable;


    private string _alertMessage;




    private string _clearList;
    #endregion

    /// <summary>
    /// Only the numeric fields and the URL get explicit defaults; isUpdateAvailable, message and
    /// isResetLocalLists stay null until assigned, so readers should null-check them.
    /// </summary>
    public AppInfo()
    {
        // Goes through the appId property setter, which writes the same _appId field the other
        // lines set directly.
        this.appId = 0;
        this._appType = 0;
        this._latestBuildNumber = 0;
        this.appURL = string.Empty;
    }

    #region Accessors / Mutators / Properties
    public int appId
    {
        set
        {
            this._appId = value;
        }
        get
        {
            return this._appId;
        }
    }

    public int appType
    {
        set
        {
            this._appType = value;
        }
        get
        {
            return this._appType;
        }
    }

    public int latestBuildNumber
    {
        set
        {
            this._latestBuildNumber = value;
        }
        get
        {
            return this._latestBuildNumber;
        }
    }

    /// <summary>
    /// The public name differs from the field it wraps: marketURL reads and writes appURL.
    /// </summary>
    public string marketURL
    {
        set
        {
            this.appURL = value;
        }
        get
        {
            return this.appURL;
        }
    }

    /// <summary>
    /// Held as a string rather than a bool, so callers must compare text to decide whether an
    /// update applies.
    /// </summary>
    public string isUpdateAvailable
    {
        set
        {
            this._isUpdateAvailable = value;
        }
        get
        {
            return this._isUpdateAvailable;
        }
    }
    public string message
    {
        set
        {
            this._alertMessage = value;
        }
        get
        {
            return this._alertMessage;
        }
    }
    /// <summary>
    /// Stored in _clearList; like isUpdateAvailable it is text, not a flag.
    /// </summary>
    public string isResetLocalLists
    {
        set
        {
            this._clearList = value;
        }
        get
        {
            return this._clearList;
        }

    }
    #endregion
}
#endregion
#region Model Classes

/// <summary>
/// status is null until set; info starts empty and maps int keys to strings, one entry per key.
/// </summary>
public class ResponseStatus
{
    #region Instance Variables
    private string Status;
    public Dictionary<int, string> info;

    public ResponseStatus()
    {
        info = new Dictionary<int, string>();
    }




    #endregion
    #region Accessors / Mutators / Properties
    public string status
    {
        set
        {
            this.Status = value;
        }
        get
        {
            return this.Status;
        }
    }
    #endregion
}
#endregion
/// <summary>
/// Wraps a single respons instance that is never null straight after construction.
/// </summary>
public class FinalServerResponse
{
    private respons _ServerResponse;
    public FinalServerResponse()
    {

        // The inner object and its Response dictionary are both created here, so a fresh instance
        // can be written to without null checks.
        _ServerResponse = new respons();
        _ServerResponse.Response = new Dictionary<string, string>();
    }
    #region Accessors / Mutators / Properties

    /// <summary>
    /// Assigning replaces the whole inner object, including the Response dictionary created by the
    /// constructor.
    /// </summary>
    public respons ServerResponse
    {
        set
        {
            this._ServerResponse = value;
        }
        get
        {
            return this._ServerResponse;
        }
    }

    #endregion
}
/// <summary>
/// All eight values start at zero or null; nothing checks position or amounts for range.
/// </summary>
public class LeaderboarRewardBO
{
    private int _id;
    private int _leaderboardType;
    private int _Category;
    private int _gold;
    private int _position;
    private string _discription;
    private double _cash;
    private int _itemid;

    #region Accessors / Mutators / Properties
    public int id
    {
        set
        {
            this._id = value;
        }
        get
        {
            return this._id;
        }
    }

    public int leaderboardType
    {
        set
        {
            this._leaderboardType = value;
        }
        get
        {
            return this._leaderboardType;
        }
    }

    public int Category
    {
        set
        {
            this._Category = value;
        }
        get
        {
            return this._Category;
        }
    }
    public int gold
    {
        set
        {
            this._gold = value;
        }
        get
        {
            return this._gold;
        }
    }
    public int position
    {
        set
        {
            this._position = value;
        }
        get
        {
            return this._position;
        }
    }
    public string discription
    {
        set
        {
            this._discription = value;
        }
        get
        {
            return this._discription;
        }
    }
    public double cash
    {
        set
        {
            this._cash = value;
        }
        get
        {
            return this._cash;
        }
    }
    public int itemid
    {
        set
        {
            this._itemid = value;
        }
        get
        {
            return this._itemid;
        }
    }
    #endregion
}
/// <summary>
/// newscategory is a double although the other identifiers are ints; datetime starts at
/// default(DateTime), which is DateTime.MinValue, until assigned.
/// </summary>
public class LeaderBoardNewsBo
{
    private int _id;
    private int _gangid;
    private int _sent;
    private string _news;
    private DateTime _datetime;
    private int _gold;
    private double _cash;
    private double _newscategory;
    private string _newsTitle;
    private int _itemid;

    public int id
    {
        set
        {
            this._id = value;
        }
        get
        {
            return this._id;
        }
    }
    public int gangid
    {
        set
        {
            this._gangid = value;
        }
        get
        {
            return this._gangid;
        }
    }
    public int sent
    {
        set
        {
            this._sent = value;
        }
        get
        {
            return this._sent;
        }
    }
    public string news
    {
        set
        {
            this._news = value;
        }
        get
        {
            return this._news;
        }
    }
    public DateTime datetime
    {
        set
        {
            this._datetime = value;
        }
        get
        {
            return this._datetime;
        }
    }
    public int gold
    {
        set
        {
            this._gold = value;
        }
        get
        {
            return this._gold;
        }
    }
    public double cash
    {
        set
        {
            this._cash = value;
        }
        get
        {
            return this._cash;
        }
    }
    public double newscategory
    {
        set
        {
            this._newscategory = value;
        }
        get
        {
            return this._newscategory;
        }
    }
    public string newsTitle
    {
        set
        {
            this._newsTitle = value;
        }
        get
        {
            return this._newsTitle;
        }
    }
    public int itemid
    {
        set
        {
            this._itemid = value;
        }
        get
        {
            return this._itemid;
        }
    }
}
/// <summary>
/// Groups one leaderboard's entries, the user's standing, the remaining time of three periods and
/// three reward lists.
/// </summary>
public class LeaderBoard
{
    private int _limitSize;
    private int _type;
    /// <summary>
    /// No initialiser, so ArrListOfGangBO stays null until a caller assigns one.
    /// </summary>
    private ArrayList _arrListOfGangBO;

    private int _leaderBoardCategory;

    private string _name;

    private int _count;
    /// <summary>
    /// Initialised at declaration, so ListGang is an empty list rather than null on every new
    /// instance.
    /// </summary>
    private List<gangBO> _listGang = new List<gangBO>();
    private int _UserPosition;
    private double _totalUserCount;
    private double _WeeklyRemainingSeconds;
    private double _dailyRemainingSeconds;
    private double _MonthlyRemainingSeconds;
    private List<LeaderboarRewardBO> _dilyRewardLeaderBoard;
    private List<LeaderboarRewardBO> _WeeklyRewardLeaderBoard;
    private List<LeaderboarRewardBO> _MonthlyRewardLeaderBoard;
    private Int64 _Top1Percent;
    private Int64 _Top5Percent;
    private Int64 _Top20Percent;
    private Int64 _Top50Percent;
    public LeaderBoard()
    {
        // The three reward lists are created through their property setters, so none of them is
        // null on a new instance.
        this.WeeklyRewardLeaderBoard = new List<LeaderboarRewardBO>();
        this.dilyRewardLeaderBoard = new List<LeaderboarRewardBO>();
        this.MonthlyRewardLeaderBoard = new List<LeaderboarRewardBO>();
    }
    #region Accessors / Mutators / Properties
    public int leaderBoardCategory
    {

        set
        {
            this._leaderBoardCategory = value;
        }
        get
        {
            return this._leaderBoardCategory;
        }

    }

    public String name
    {

        set
        {
            this._name = value;
        }
        get
        {
            return this._name;
        }

    }

    public int count
    {

        set
        {
            this._count = value;
        }
        get
        {
            return this._count;
        }

    }

    public List<gangBO> ListGang
    {
        set
        {
            this._listGang = value;
        }
        get
        {
            return this._listGang;
        }
    }
    public int UserPosition
    {
        set
        {
            this._UserPosition = value;
        }
        get
        {
            return this._UserPosition;
        }
    }
    /// <summary>
    /// A double, unlike the int UserPosition, so ratios computed from the two need no integer
    /// division.
    /// </summary>
    public double TotalUserCount
    {
        set
        {
            this._totalUserCount = value;
        }
        get
        {
            return this._totalUserCount;
        }
    }
    public int LimitSize
    {
        get { return _limitSize; }
        set { _limitSize = value; }
    }

    public int Type
    {
        get { return _type; }
        set { _type = value; }
    }

    public System.Collections.ArrayList ArrListOfGangBO
    {
        get { return _arrListOfGangBO; }
        set { _arrListOfGangBO = value; }
    }

    public double WeeklyRemainingSeconds
    {
        set
        {
            this._WeeklyRemainingSeconds = value;
        }
        get
        {
            return this._WeeklyRemainingSeconds;
        }
    }
    public double dailyRemainingSeconds
    {
        set
        {
            this._dailyRemainingSeconds = value;
        }
        get
        {
            return this._dailyRemainingSeconds;
        }
    }
    public double MonthlyRemainingSeconds
    {
        set
        {
            this._MonthlyRemainingSeconds = value;
        }
        get
        {
            return this._MonthlyRemainingSeconds;
        }
    }
    /// <summary>
    /// Backs the daily reward list; like the weekly and monthly lists its setter accepts null and
    /// replaces the list outright.
    /// </summary>
    public List<LeaderboarRewardBO> dilyRewardLeaderBoard
    {

        set
        {
            this._dilyRewardLeaderBoard = value;
        }
        get
        {
            return this._dilyRewardLeaderBoard;
        }

    }
    public List<LeaderboarRewardBO> WeeklyRewardLeaderBoard
    {

        set
        {
            this._WeeklyRewardLeaderBoard = value;
        }
        get
        {
            return this._WeeklyRewardLeaderBoard;
        }

    }

    public List<LeaderboarRewardBO> MonthlyRewardLeaderBoard
    {
        set
        {
            this._MonthlyRewardLeaderBoard = value;
        }
        get
        {
            return this._MonthlyRewardLeaderBoard;
        }
    }
    /// <summary>
    /// The four Top*Percent values are independent Int64 fields; nothing here keeps them ordered or
    /// consistent.
    /// </summary>
    public Int64 Top1Percent
    {
        set
        {
            this._Top1Percent = value;
        }
        get
        {
            return this._Top1Percent;
        }

    }

    public Int64 Top5Percent
    {
        set
        {
            this._Top5Percent = value;
        }
        get
        {
            return this._Top5Percent;
        }

    }
    public Int64 Top20Percent
    {
        set
        {
            this._Top20Percent = value;
        }
        get
        {
            return this._Top20Percent;
        }
    }
    public Int64 Top50Percent
    {
        set
        {
            this._Top50Percent = value;
        }
        get
        {
            return this._Top50Percent;
        }
    }
    #endregion
}
/// <summary>
/// Groups weapons by a string key; each list is created by whoever adds the key, not by this
/// constructor.
/// </summary>
public class WeaponCategory
{
    public Dictionary<string, List<WeaponInfo>> weaponList;
    public WeaponCategory()
    {
        weaponList = new Dictionary<string, List<WeaponInfo>>();
    }
}

/// <summary>
/// Every field is a value type or a string, so a memberwise copy shares no mutable state with the
/// original.
/// </summary>
public class WeaponInfo : System.ICloneable
{
    public long id;
    public string name;
    public double count;
    public int type;
    public int cash_god;

    public double buyingAmount;
    public int discount;
    public double discountedbuyingAmount;
    
    /// <summary>
    /// Returns the copy as object for ICloneable; callers must cast it back to WeaponInfo.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }
    /// <summary>
    /// Same copy as Clone, already typed; changing a field of the copy, even name, leaves the
    /// source unchanged because strings cannot be mutated in place.
    /// </summary>
    public WeaponInfo ShallowCopy()
    {
        return (WeaponInfo)this.MemberwiseClone();
    }
}
