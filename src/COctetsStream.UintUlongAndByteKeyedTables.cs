/*
 * Serializes sorted dictionaries keyed by uint, ulong, byte or string to and from the octets
 * stream, with overloads for each key and value type. Each Marshal writes the entry count as a
 * compact uint32, then every key followed by its value in ascending key order. Each UnMarshal
 * clears the target, reads the count, and rebuilds that many entries by reading a key and then a
 * value. Primitive and string values use ref overloads, while record values are constructed with
 * new and handed to their own UnMarshal overload. Every method returns the stream so calls can
 * chain, and a reader must call the overloads in the same order the writer did.
 */
using System;
using System.Collections.Generic;

public partial class COctetsStream : OBBENOR.IOctetsStream
{
	/// <summary>
	/// The layout is a compact count followed by that many key/value pairs, with no per-entry
	/// length or separator. A reader stays aligned only if it decodes each key and value with the
	/// same type overloads used here.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<uint, TianTiSeason> ot)
	{PushBackCompactUint32((uint)ot.Count);
     // A SortedDictionary enumerates in ascending key order by its comparer, so two dictionaries
     // with the same contents write the same sequence regardless of the order their entries were
     // inserted.
     foreach(KeyValuePair<uint, TianTiSeason> p in ot)
     {
       // The key goes before the value in each pair. UnMarshal reads them in that same order, so
       // swapping them here would make keys be decoded from value bytes.
       Marshal(p.Key);
       Marshal(p.Value);
     }
     // Returning the stream lets callers chain writes, for example s.Marshal(a).Marshal(b), which
     // puts a's table ahead of b's in the stream.
     return this;
    }

    /// <summary>
    /// Fills the dictionary the caller passes in rather than returning a new one, so the caller
    /// keeps its own instance and comparer.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, TianTiSeason> ot)
	{
	   // Clearing first means entries the caller already held never mix with decoded ones. Clear
	   // leaves the comparer unchanged, so decoded keys are sorted the way the caller set up.
	   ot.Clear();
	   // size starts at 0 because a ref argument must be definitely assigned before the call.
	   // Afterwards it holds the count the writer pushed with PushBackCompactUint32.
	   uint size = 0;PopFrontCompactUint32(ref size);

       // The uint counter matches the uint count, so the comparison needs no sign conversion. A
       // count of 0 skips the loop and leaves the dictionary empty.
       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  // A fresh value is constructed on each pass and handed to UnMarshal without ref, so each
    	  // entry receives the instance made for it in that pass.
    	  TianTiSeason v = new TianTiSeason();
          UnMarshal(ref k);
          UnMarshal(v);
     	  // Add throws ArgumentException if the key is already present, which a stream with a
     	  // repeated key would cause. If that or any read throws, entries added on earlier passes
     	  // stay in ot.
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// Uses the same layout as the other uint-keyed tables: the count, then keys in ascending
	/// order, each followed by its record as written by the record's own Marshal overload.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<uint, TowersLayerPrizeCfg> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<uint, TowersLayerPrizeCfg> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, TowersLayerPrizeCfg> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  TowersLayerPrizeCfg v = new TowersLayerPrizeCfg();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// Worked example: a table holding 5→1 and 2→9 is written as count 2, then 2, 9, 5, 1.
	/// Enumeration is by ascending key, not by insertion order.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<uint, ushort> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<uint, ushort> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, ushort> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  // v is set to 0 only because a ref argument must be definitely assigned. The decoded
    	  // value comes back through the ref.
    	  ushort v = 0;
          UnMarshal(ref k);
          UnMarshal(ref v);
     	  // For the example above, this adds 2→9 and then 5→1. Nothing in this method records the
     	  // value's width, so reader and writer must pick the same ushort overload.
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// Both key and value are uints, so each pair is two calls to the same Marshal(uint) overload.
	/// Only their position tells them apart in the stream.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<uint, uint> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<uint, uint> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, uint> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  uint v = 0;
          UnMarshal(ref k);
          UnMarshal(ref v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<uint, UnlockFeatureCfg> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<uint, UnlockFeatureCfg> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, UnlockFeatureCfg> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  UnlockFeatureCfg v = new UnlockFeatureCfg();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<uint, YaBiaoFightingConf> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<uint, YaBiaoFightingConf> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, YaBiaoFightingConf> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  YaBiaoFightingConf v = new YaBiaoFightingConf();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<uint, YokeBuffEffectCfg> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<uint, YokeBuffEffectCfg> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, YokeBuffEffectCfg> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  YokeBuffEffectCfg v = new YokeBuffEffectCfg();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// The key alone precedes each YokeSkillCfg record. This method writes no per-record count or
	/// length.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<uint, YokeSkillCfg> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<uint, YokeSkillCfg> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, YokeSkillCfg> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  YokeSkillCfg v = new YokeSkillCfg();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<uint, ZhengBaBonusConf> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<uint, ZhengBaBonusConf> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, ZhengBaBonusConf> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  ZhengBaBonusConf v = new ZhengBaBonusConf();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<uint, ZhengBaConf> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<uint, ZhengBaConf> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, ZhengBaConf> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  ZhengBaConf v = new ZhengBaConf();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<uint, byte> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<uint, byte> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, byte> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  byte v = 0;
          UnMarshal(ref k);
          UnMarshal(ref v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// Doubles go through Marshal(double) exactly as stored. Nothing here checks or rounds NaN,
	/// infinity or any other value.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<uint, double> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<uint, double> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, double> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  double v = 0;
          UnMarshal(ref k);
          UnMarshal(ref v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<uint, float> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<uint, float> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, float> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  // The literal 0 converts implicitly to float. It only satisfies definite assignment
    	  // before the ref read.
    	  float v = 0;
          UnMarshal(ref k);
          UnMarshal(ref v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// String values are passed to Marshal(string) as stored. Nothing here substitutes anything for
	/// a null value.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<uint, string> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<uint, string> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, string> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  uint k = 0;
    	  // string.Empty seeds the local so it can be passed by ref. The decoded text comes back
    	  // through that ref.
    	  string v = string.Empty;
          UnMarshal(ref k);
          UnMarshal(ref v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// Only the key type differs from the uint-keyed tables. The count is still written with
	/// PushBackCompactUint32.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<ulong, UniformRandData> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<ulong, UniformRandData> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ulong, UniformRandData> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  // Overload choice follows this local's declared type, because ref arguments must match
       	  // the parameter type exactly. This type must therefore stay in step with the ulong key
       	  // passed to Marshal.
       	  ulong k = 0;
    	  UniformRandData v = new UniformRandData();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<ulong, string> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<ulong, string> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ulong, string> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  ulong k = 0;
    	  string v = string.Empty;
          UnMarshal(ref k);
          UnMarshal(ref v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// A byte key has 256 possible values, so a dictionary of this kind holds at most 256 entries.
	/// The count written here therefore never exceeds 256.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<byte, BiaoChe> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, BiaoChe> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, BiaoChe> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  BiaoChe v = new BiaoChe();
          UnMarshal(ref k);
          UnMarshal(v);
     	  // If the count read exceeds 256, at least two decoded keys must be equal. Add therefore
     	  // throws by the 257th pass at the latest.
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, ChatCDCfg> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, ChatCDCfg> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, ChatCDCfg> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  ChatCDCfg v = new ChatCDCfg();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, DefendKaiFengConfig> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, DefendKaiFengConfig> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, DefendKaiFengConfig> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  DefendKaiFengConfig v = new DefendKaiFengConfig();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, EnChouCfg> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, EnChouCfg> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, EnChouCfg> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  EnChouCfg v = new EnChouCfg();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// The EnChouHeroCfg and EnChouCfg tables share this layout. Only the overload chosen by the
	/// dictionary's value type decides how each record is encoded.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<byte, EnChouHeroCfg> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, EnChouHeroCfg> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, EnChouHeroCfg> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  EnChouHeroCfg v = new EnChouHeroCfg();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, EnemyHeadConfig> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, EnemyHeadConfig> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, EnemyHeadConfig> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  EnemyHeadConfig v = new EnemyHeadConfig();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, ForbidTalkCfg> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, ForbidTalkCfg> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, ForbidTalkCfg> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  ForbidTalkCfg v = new ForbidTalkCfg();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, GuildBossRankReward> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, GuildBossRankReward> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, GuildBossRankReward> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  // As in the other record tables, a newly constructed GuildBossRankReward goes to
    	  // UnMarshal on each pass before it is added under its key.
    	  GuildBossRankReward v = new GuildBossRankReward();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// Negative int values are handed to Marshal(int) unchanged. The count in front always comes
	/// from the non-negative Count.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<byte, int> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, int> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, int> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  int v = 0;
          UnMarshal(ref k);
          UnMarshal(ref v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, JieBiaoBonus> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, JieBiaoBonus> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, JieBiaoBonus> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  JieBiaoBonus v = new JieBiaoBonus();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, ushort> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, ushort> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, ushort> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  ushort v = 0;
          UnMarshal(ref k);
          UnMarshal(ref v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, uint> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, uint> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, uint> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  uint v = 0;
          UnMarshal(ref k);
          UnMarshal(ref v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// Only the value type differs from the neighbouring byte-keyed tables. Keys are still read and
	/// written with the byte overloads.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<byte, ulong> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, ulong> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, ulong> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  ulong v = 0;
          UnMarshal(ref k);
          UnMarshal(ref v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, VipTableCfg> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, VipTableCfg> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, VipTableCfg> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  VipTableCfg v = new VipTableCfg();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, WuShuangCfg> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, WuShuangCfg> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, WuShuangCfg> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  WuShuangCfg v = new WuShuangCfg();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, YaBiaoCfg> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, YaBiaoCfg> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, YaBiaoCfg> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  YaBiaoCfg v = new YaBiaoCfg();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// YaBiaoFight and YaBiaoFightReason tables are keyed the same way. Nothing this method writes
	/// identifies the value type, so a caller must unmarshal into the same type it marshalled.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<byte, YaBiaoFight> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, YaBiaoFight> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, YaBiaoFight> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  YaBiaoFight v = new YaBiaoFight();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, YaBiaoFightReason> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, YaBiaoFightReason> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, YaBiaoFightReason> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  YaBiaoFightReason v = new YaBiaoFightReason();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, YaBiaoSold> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, YaBiaoSold> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, YaBiaoSold> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  YaBiaoSold v = new YaBiaoSold();
          UnMarshal(ref k);
          UnMarshal(v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	public COctetsStream Marshal(SortedDictionary<byte, bool> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, bool> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, bool> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  // false is only the definite-assignment seed for the ref read of each bool value.
    	  bool v = false;
          UnMarshal(ref k);
          UnMarshal(ref v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// Worked example: {1→4, 0→7} is written as count 2, then 0, 7, 1, 4.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<byte, byte> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<byte, byte> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<byte, byte> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  byte k = 0;
    	  byte v = 0;
          UnMarshal(ref k);
          UnMarshal(ref v);
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// String keys are written in the order of the dictionary's comparer. With the default comparer
	/// that ordering is culture-sensitive, so the same keys can be written in a different order
	/// under another culture. The reader still re-sorts them on Add.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<string, RewardCharge> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<string, RewardCharge> p in ot)
     {
       Marshal(p.Key);
       Marshal(p.Value);
     }
     return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<string, RewardCharge> ot)
	{
	   ot.Clear();
	   uint size = 0;PopFrontCompactUint32(ref size);

       for (uint i = 0; i < size; ++i)
       {
       	  // k starts as string.Empty so it can be passed by ref. Being declared inside the loop,
       	  // it is a new local on every pass.
       	  string k = string.Empty;
    	  RewardCharge v = new RewardCharge();
          UnMarshal(ref k);
          UnMarshal(v);
     	  // SortedDictionary.Add rejects a null or repeated key with an exception, leaving earlier
     	  // entries in place.
     	  ot.Add(k, v);
       }

	   return this;
    }

	/// <summary>
	/// Writes the SoulBoxConf table with the same count-then-pairs layout, with keys in the
	/// dictionary's comparer order.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<string, SoulBoxConf> ot)
	{PushBackCompactUint32((uint)ot.Count);
     foreach(KeyValuePair<string, SoulBoxConf> p in ot)
     {
       Marshal(p.Key);
       // Each value goes through the SoulBoxConf overload of Marshal directly after its key, so
       // every pair stays adjacent in the stream.
       Marshal(p.Value);
     }
     return this;
    }
}
