/*
 * Abstract base for command parameters; neither constructor stores anything.
 */
namespace CytaNex.Commands.General.Para {
    public abstract class AParameter {
        protected AParameter(AParameter pPara) { }

        protected AParameter() { }
    }
}
