/*
 * Lists four unlock condition kinds, with Count (4) one past the last.
 */
using System.ComponentModel;

public enum EUnlockFeatureType
{
    [Description("Feature")]Feature,
    [Description("Level")]Level,
    [Description("Chapter")]Chapter,
    [Description("Campaign")]Campaign,

    [Description("Count")]Count,
}
