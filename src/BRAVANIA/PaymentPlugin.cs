/*
 * Bridges the game to an Android SDK by calling methods on Unity's current activity through JNI.
 * Methods named CallBack_ handle results that come back from the Android side. Awake reads the
 * channel, MAC address and OS code from a dot-separated platform string. A purchase takes two
 * steps: RequestCharge stores the amount, charge type and sub-ID in static fields and asks the
 * game core for a charge serial, then Charge reads those fields to build a product ID and name and
 * calls PaymentSDKPay. Login registers OnRoleLvChange for protocol 121, and Logout removes it.
 */
using System;
using UnityEngine;
using GameCore;
using OBBENOR;

namespace BRAVANIA
{
    public class PaymentPlugin : MonoBehaviour
    {
        public delegate void OnAlertCallback(int index);
        /// <summary>
        /// Holds only the latest ShowAlert callback; a second alert replaces the first.
        /// </summary>
        private static OnAlertCallback mOnAlertCallbackDelegate;

        private PaymentPlugin()
        { }

        /// <summary>
        /// Set to 0 when Charge starts, and left at 0 by every path through CallBack_PaySucceeded.
        /// </summary>
        public static int ChargeState = 0;

        /// <summary>
        /// Amount saved by RequestCharge; Charge uses it in the product ID and sends it to the SDK.
        /// </summary>
        static int m_RMBFen = 0;

        static ERMBChargeType m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;

        /// <summary>
        /// Sub-ID saved by RequestCharge; for level goods, Charge uses it in place of the amount in
        /// the product ID.
        /// </summary>
        static uint m_level = 0;

        public static string ChannelID = string.Empty;

        public static string MacAddress = "000000000000";

        public static UInt16 OperatingSystem = 1;

        private static string m_userIdentity = string.Empty;
        /// <summary>
        /// Each read calls into Java again; the backing field only keeps the last value returned.
        /// </summary>
        public static string UserIdentity
        {
            get
            {
                m_userIdentity = CallAndroidFunctionInt<string>("GetUserIdentity");
                return m_userIdentity;
            }
        }

        private static string m_accountToken = string.Empty;
        public static string AccountToken
        {
            get
            {
                m_accountToken = CallAndroidFunctionInt<string>("GetAccountToken");
                return m_accountToken;
            }
        }

        void Awake()
        {
            string PlatformArg = string.Empty;

            PlatformArg = CallAndroidFunctionInt<string>("GetPlatformArg");

            Logger.Log("PlatformArg:" + PlatformArg);

            // At least three dot-separated parts are needed, or the defaults stay; any extra parts
            // are ignored.
            string[] PlatformArgArray = PlatformArg.Split('.');

            if (PlatformArgArray.Length >= 3)
            {
               ChannelID = PlatformArgArray[0];

               MacAddress = PlatformArgArray[1];

               // Convert.ToInt16 throws on a non-numeric third part, which ends Awake there.
               OperatingSystem = (UInt16)Convert.ToInt16(PlatformArgArray[2]);
            }
        }

        public static void CallAndroidFunction(string methodName, params object[] args)
        {
            // Both Java references are disposed after each call, so nothing is held between calls.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call(methodName, args);
                }
            }
        }

        public static T CallAndroidFunctionInt<T>(string methodName, params object[] args)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    return jo.Call<T>(methodName, args);
                }
            }
        }

        //Login
        public static bool Login()
        {
            Screen.orientation = ScreenOrientation.LandscapeRight;

            CallAndroidFunction("OnLogin");

            // Paired with Logout, which removes this same handler.
            CSingletonCore.Instance().Core.AddProtocolHandlerDelegate(
                   121u, OnRoleLvChange);

            return true;
        }

        //Logout
        public void Logout()
        {
            CSingletonCore.Instance().Core.RemoveProtocolHandlerDelegate(
                121u, OnRoleLvChange);

            CallAndroidFunction("OnLogout");
        }

        public static void Charge(string strChargeSn)
        {
            CCore core = CSingletonCore.Instance().Core;

            ChargeState = 0;

            int uProductID = 0;

            if (m_eRMBChargeType == ERMBChargeType.ECT_LEVEL_GOODS)
            {
                // The product ID is the type's numeric value times 1000000, plus the sub-ID for
                // level goods or the amount otherwise. For a type value of 1 and an amount of
                // 2800, it is 1002800, which the switch below names.
                uProductID = (int)m_eRMBChargeType * 1000000 + (int)m_level;
            }
            else
            {
                uProductID = (int)m_eRMBChargeType * 1000000 + m_RMBFen;
            }

            string strProductName = string.Empty;
            // Any ID without a case gets the default product name.
            switch (uProductID)
            {
                case 600:
                    {
                        strProductName = "钻石包";
                        break;
                    }
                case 3000:
                    {
                        strProductName = "钻石包";
                        break;
                    }
                case 9800:
                    {
                        strProductName = "钻石包";
                        break;
                    }
                case 19800:
                    {
                        strProductName = "钻石包";
                        break;
                    }
                case 32800:
                    {
                        strProductName = "钻石包";
                        break;
                    }
                case 64800:
                    {
                        strProductName = "钻石包";
                        break;
                    }
                case 1002800:
                    {
                        strProductName = "月卡";
                        break;
                    }
                case 2006800:
                    {
                        strProductName = "终身卡";
                        break;
                    }
                case 3000100:
                    {
                        strProductName = "桃花酒";
                        break;
                    }
                default:
                    {
                        strProductName = "等级礼包";
                        break;
                    }
            }

            string strAccountName = string.Empty;
            // The account name is the account ID, a dot, and the player name, or the literal
            // "roleName" when the name is null or empty.
            strAccountName += CoreProxy.GetGameCore().GetAccount().GetAccountID();

            if (core.Account.GetPlayerName() != null && core.Account.GetPlayerName() != string.Empty)
            {
                strAccountName += "." + core.Account.GetPlayerName();
            }
            else
            {
                strAccountName += ".roleName";
            }

            // The amount goes first as an int and again as a string near the end, next to the
            // product ID; the product count is always "1".
            CallAndroidFunction("PaymentSDKPay", m_RMBFen,
                strChargeSn,                                    // t_game_order_id
                strProductName,                                 // t_product_name
                "1",                                            // t_product_cnt
                string.Empty + UserIdentity,                    // mid
                strAccountName,                                 // roleName
                string.Empty + uProductID,
                string.Empty + m_RMBFen,
                "1");
        }

        public static void PaymentSDKToolBarHide()
        {
        }

        public static void PaymentSDKToolBarShow()
        {
        }

        void Update()
        {
        }

        /// <summary>
        /// Matches the protocol handler signature, but the protocol objects are not read; the
        /// current account state is reported instead.
        /// </summary>
        public static void OnRoleLvChange(UInt32 dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            CCore Core = CSingletonCore.Instance().Core;

            // Returns without reporting when there is no core yet.
            if (Core == null)
            {
                return;
            }

            //角色ID
            string roleID = Core.Account.AccountInfo.m_qwAccountID.ToString();

            //角色名称
            string roleName = Core.Account.GetPlayerName();

            //角色等级
            string roleLv = Core.Account.GetLevel().ToString();

            //服务器ID
            string roleServerID = Core.ZoneID.ToString();

            //服务器名称
            string roleServerName = Core.ServerCfgMgr.GetServerCfg(Core.ZoneID).m_strName;

            //角色VIP等级
            string roleVIP = Core.Account.GetVipLevel().ToString();

            //玩家充值总额  玩家的C点账户充值总额
            string roleCharge = (Core.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwChargeFen / 100).ToString();

            //角色注册时间  玩家角色创建的时间
            string dwCreateTime = string.Empty + Core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwCreateTime;

            // The creation time is sent before the charge total and VIP level, not in the order
            // the values are built above.
            CallAndroidFunction("SubmitUserInfoOnRoleLvChange", roleID, roleName, roleLv, roleServerID, roleServerName, dwCreateTime, roleCharge, roleVIP);
        }

        /// <summary>
        /// Gathers the same role details as OnRoleLvChange and reports them on login.
        /// </summary>
        public static void OnLoginAccount()
        {
            CCore Core = CSingletonCore.Instance().Core;

            if (Core == null)
            {
                return;
            }

            //角色ID
            string roleID = Core.Account.AccountInfo.m_qwAccountID.ToString();

            //角色名称
            string roleName = Core.Account.GetPlayerName();

            //角色等级
            string roleLv = Core.Account.GetLevel().ToString();

            //服务器ID
            string roleServerID = Core.ZoneID.ToString();

            //服务器名称
            string roleServerName = Core.ServerCfgMgr.GetServerCfg(Core.ZoneID).m_strName;

            //角色VIP等级
            string roleVIP = Core.Account.GetVipLevel().ToString();

            //玩家充值总额  玩家的C点账户充值总额
            string roleCharge = (Core.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwChargeFen / 100).ToString();

            //角色注册时间  玩家角色创建的时间
            string dwCreateTime = string.Empty + Core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwCreateTime;

            // A first-login flag other than 1 sends only the login report; a flag of 1 also reports
            // the role as newly created first.
            if (Core.Account.AccountInfo.m_oAccountMainData.m_btFirstLogin != 1)
            {
                CallAndroidFunction("SubmitUserInfoOnLoginGame", roleID, roleName, roleLv, roleServerID, roleServerName, dwCreateTime, roleCharge, roleVIP);
            }
            else
            {
                CallAndroidFunction("SubmitUserInfoOnCreatRole", roleID, roleName, roleLv, roleServerID, roleServerName, dwCreateTime, roleCharge, roleVIP);
                CallAndroidFunction("SubmitUserInfoOnLoginGame", roleID, roleName, roleLv, roleServerID, roleServerName, dwCreateTime, roleCharge, roleVIP);
            }
        }

        public static void ShowAlert(string title, string desc, OnAlertCallback d)
        {
            mOnAlertCallbackDelegate = d;
            // Passes the name of CallBack_AlertClick so the button press can be routed back to
            // this class.
            CallAndroidFunction("ShowAlert", title, desc, "CallBack_AlertClick");
        }

        public static int GetNetworkStatus()
        {
            return CallAndroidFunctionInt<int>("GetNetworkStatus");
        }

        public static void PlaySystemVibrate()
        {

        }

        /// <summary>
        /// Must run before Charge, since Charge reads only these stored values.
        /// </summary>
        public static void RequestCharge(ERMBChargeType eRMBChargeType, int RMBFen, uint subID)
        {
            m_RMBFen = RMBFen;
            m_eRMBChargeType = eRMBChargeType;
            m_level = subID;

            CoreProxy.GetGameCore().GetChargeSn(eRMBChargeType, subID);
        }

        void CallBack_LogoutSucceeded()
        {
            // At the login screen, logout goes straight to the session-close callback; anywhere
            // else, the session closes with the same steps as CommandManager.OnReturnToLogin.
            if (Player.Instance.gameState == EGameState.Login)
            {
                CoreCallBack.Instance.OnSessionClose(0, 0);
            }
            else
            {
                Time.timeScale = 1.0f;
                Client.Instance.DisableCore = false;
                GameCore.CSingletonCore.Instance().Core.CloseSession();
            }
        }

        /// <summary>
        /// Every path through this callback ends with ChargeState at 0, and the order serial is not
        /// used.
        /// </summary>
        void CallBack_PaySucceeded(string strOrderSerial)
        {
            if (ChargeState == 1)
            {
                ChargeState = 2;
            }

            //各版本对不同的状态要求是不一样的，这里进行统一处理
            if (ChannelID.Equals("ewanh") || ChannelID.Equals("ewanv") || ChannelID.Equals("37"))
            {
                ChargeState = 0;
            }

            ChargeState = 0;
        }

        void CallBack_AlertClick(string btnIndex)
        {
            // int.Parse throws on a non-numeric button index.
            mOnAlertCallbackDelegate(int.Parse(btnIndex));
        }
    }
}
