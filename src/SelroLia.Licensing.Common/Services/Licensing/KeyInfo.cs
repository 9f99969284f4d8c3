/*
 * Describes one protection key for listing, with its numeric or string id and its hardware,
 * Guardant and obsolete flags; ToString builds the label shown to the user from these.
 */
using SelroLia.Licensing.Common.Properties;

namespace SelroLia.Licensing.Common.Services.Licensing;

public class KeyInfo
{
    private const string _guardant = "Guardant";
    private const string _sentinel = "Sentinel";

    private long _id;
    private string? _stringId;
    private string? _machineName;
    private bool _isGuardant;
    private bool _isHl;
    private bool _isObsolete;

    public long Id
    {
        get { return _id; }
        set { _id = value; }
    }

    public string StringId
    {
        // Without an explicit string, Guardant ids show as 8-digit uppercase hex and others as
        // decimal, so 305419896 gives 12345678 or 305419896.
        get { return _stringId ?? Id.ToString(IsGuardant ? "X8" : "D"); }
        set { _stringId = value; }
    }

    public string? MachineName
    {
        get { return _machineName; }
        set { _machineName = value; }
    }

    public bool IsHardware
    {
        get { return _isHl; }
        set { _isHl = value; }
    }

    public bool IsObsolete
    {
        get { return _isObsolete; }
        set { _isObsolete = value; }
    }

    public bool IsGuardant
    {
        get { return _isGuardant; }
        set { _isGuardant = value; }
    }

    public override string ToString()
    {
        // IsObsolete is shown only when IsHardware is also true; software keys ignore it.
        return IsHardware && IsObsolete
            ? $"{StringId} ({Resources.KeyTypeHL} {(IsGuardant ? _guardant : _sentinel)}, {Resources.KeyTypeHLObsolete})"
            : $"{StringId} ({(IsHardware ? Resources.KeyTypeHL : Resources.KeyTypeSL)} {(IsGuardant ? _guardant : _sentinel)})";
    }
}
