using UnityEngine;
using System;
using System.Runtime.InteropServices;

using LuaInterface;

namespace BRAVANIA
{
    #region
#if UNITY_EDITOR
#endif
    public enum EGameState
    {
        Init = 0,
        Login,
        MainUI,
        PVE,
        ClosingSession,

        NumState,
    }

    public interface IState
    {
        void Enter();
        void Update();
        void FixedUpdate();
        void Exit();
    }

    public enum AssetBundleOption
    {
        Default,
        ForceOn,
        ForceOff,
    }

    public enum ResType
    {
        ResType_UI,

        ResType_GameObject,

        ResType_Audio,

        ResType_Lua,

        ResType_Table,

        ResType_Atlas,

        ResType_Texture,

        ResType_MaxNum,
    }

    public enum FileStatus
    {
        OK = 0,	
        NotExist,
        NotComplete,
        Md5Error,
    }

    public delegate void CompleteCallback(bool result, bool isUpdateData, string msg = "");

    [StructLayout(LayoutKind.Sequential)]
    internal struct PatchInfo
    {
        public int Version;
        public string Name;
        public string MD5;
        public long Size;

    }


    [StructLayout(LayoutKind.Sequential)]
    public struct PackageInfo
    {
        public string AbName;
        public string AbMD5;
        public long AbSize;
        public string ZipName;
        public string ZipMD5;
        public long ZipSize;
    }

    public delegate void OnTraceFinish();
    public delegate Vector3 OnTraceTarget(ref bool isValid);

    [StructLayout(LayoutKind.Sequential)]
    internal struct ShakeParam
    {
        public float Duration;
        public Vector3 Range;
        public Vector3 Frequency;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct HudUI
    {
        public GameObject BoxUI;
        public GameObject MoneyUI;
        public int TargetBoxVal;
        public int BoxVal;
        public int TargetMoneyVal;
        public int MoneyVal;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DodgeUI
    {
        public GameObject Dodgen;
        public GameObject CD;
        public GameObject Mask;
        public GameObject Number;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct SkillUI
    {
        public GameObject SkillButton;
        public GameObject SkillIcon;//Skill icon;
        public GameObject SkillPower;
        public GameObject SkillPlus;
        public GameObject SkillMask;
        public GameObject SkillFx;
        public GameObject SkillType;
        public GameObject SkillDesc;
        public GameObject SkillInfo;//Name and Level;
        public GameObject SkillReady;
        public GameObject SkillTips;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CasterSliderUI
    {
        public GameObject Root;
        public GameObject PR;
    }


    [StructLayout(LayoutKind.Sequential)]
    public struct IndicatorUI
    {
        public GameObject UI_Root;      //Root.
        public GameObject UI_Arrow;     //Arrow pointing creator;
        public float Radius;            //Sector Indicator Radius;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct SpiralParam
    {
        public float AngleY;
        public float Distance;
        public float NearDuration;
        public float HoldDuration;
        public float FarDuration;
    }
    [StructLayout(LayoutKind.Sequential)]
    public struct ThreeStageParam
    {
        public int PresentID;
        public float ActionTime;
        public float Duration;
        public float Height;
    }
    
    [StructLayout(LayoutKind.Sequential)]
    public struct MoveModelParam
    {
        public float Duration;
        public float Height;
        public float MaxHeight;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TaskInfo
    {
        public ushort ID;
        public TaskTableCfg Cfg;
        public TaskShowData Data;
    }
    #endregion
}
