namespace CytaNex.Commands.ComposedCommands
{
using global::CytaNex.Commands.General;
    #region Usings


    /// <summary>
    /// Defines the <see cref="AComposedCommand" />.
    /// </summary>
    #endregion

    public abstract class AComposedCommand : ACommand
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AComposedCommand"/> class.
        /// </summary>
        /// <param name="pName">
        /// The p name.
        /// </param>
        /// <param name="pDesc">
        /// The p description.
        /// </param>
        protected AComposedCommand(CommandNames pName, string pDesc)
            : base(pName, pDesc)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AComposedCommand"/> class.
        /// </summary>
        /// <param name="pOther">
        /// The p other.
        /// </param>
        protected AComposedCommand(ACommand pOther)
            : base(pOther)
        {
        }

        #endregion
    }
}
