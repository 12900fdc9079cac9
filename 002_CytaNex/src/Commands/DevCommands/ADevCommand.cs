namespace CytaNex.Commands.DevCommands
{
using global::CytaNex.Commands.General;
    #region Usings


    #endregion

    /// <summary>
    /// Defines the <see cref="ADevCommand" />.
    /// </summary>
    public abstract class ADevCommand : ACommand
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ADevCommand" /> class.
        /// </summary>
        /// <param name="pName">
        /// The p name.
        /// </param>
        /// <param name="pDesc">
        /// The p description.
        /// </param>
        protected ADevCommand(CommandNames pName, string pDesc)
            : base(pName, pDesc)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ADevCommand" /> class.
        /// </summary>
        /// <param name="pOther">
        /// The p other.
        /// </param>
        protected ADevCommand(ACommand pOther)
            : base(pOther)
        {
        }

        #endregion
    }
}
