using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.AdditionalCommands.DisableAPI
{
    /// <summary>
    /// Has no copy constructor, unlike EnableAPIResult.
    /// </summary>
    public class DisableAPIResult : AResult
    {
        public bool APIActive { get; set; }
    }
}
