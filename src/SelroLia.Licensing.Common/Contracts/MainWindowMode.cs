namespace SelroLia.Licensing.Common.Contracts;

/// <summary>
/// The part of the program that a launch opens.
/// </summary>
public enum MainWindowMode
{
    Default,
    ProgramInformation,
    Activation,
    Trial,
    ShortTrial,
    NotFound,
    Rehost
}
