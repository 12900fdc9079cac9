using System;
using CytaNex.Commands.General;
using CytaNex.Commands.General.Para;
using CytaNex.Commands.General.Result;
using TSE_GUICommon.Commands.BaseCommands.Initialize;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.General
{
    /// <summary>
    /// Defines an basic implementation of command that can be used by all commands.
    /// </summary>
    public abstract class ACommandVM : ABaseVM, IConvertableViewModel<ACommand>
    {

        /// <summary>
        /// Both fields are filled lazily by the getters below. Once a value is set, the factories
        /// are not asked again, even if Model is replaced later.
        /// </summary>
        private ACommandParameterVM mParameter;
        private AResultVM mResult;

        /// <summary>
        /// Gets and sets the name of the command.
        /// </summary>
        public CommandNames Name { get; set; }
        /// <summary>
        /// Gets and sets the command description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// SetValues reads Model.CommandName straight away, so a null model throws
        /// NullReferenceException here. The null checks in Result and ErrorExists only matter after
        /// Model has been set to null later through its setter.
        /// </summary>
        protected ACommandVM(ACommand pModel)
        {
            SetValues(pModel);
        }

        /// <summary>
        /// Gets and sets the command result.
        /// </summary>
        public AResultVM Result
        {
            get
            {
                if (mResult == null)
                {
                    // With no result yet, for example before the command has run, a hidden empty
                    // placeholder is shown in place of a null, so bindings to Result always have
                    // an object to read.
                    if (Model == null || Model.Result == null)
                    {
                        // The setter is used here rather than the field, so that listeners get a
                        // change notification. The placeholder is then stored, which means a
                        // result that arrives on Model later will not show until Result is set to
                        // null or assigned again.
                        Result = new InitializationResultVM(null);
                        Result.SetInvisible();
                    }
                    else {
                        mResult = ResultFactory.BuildFromModel(Model.Result);
                    }
                }
                return mResult;
            }
            set
            {
                mResult = value;
                ThrowPropertyChangedEvent("Result");
            }
        }

        /// <summary>
        /// Gets and sets the command parameter.
        /// </summary>
        public ACommandParameterVM Parameter
        {
            get
            {
                if (mParameter == null)
                {
                    // This reads Model.Parameter with no null check on Model, unlike Result. A
                    // null parameter comes back as null from ToVM and stays uncached, so the
                    // factory is called again on every read until a parameter exists.
                    mParameter = ParameterFactory.ToVM(Model.Parameter);
                }
                return mParameter;
            }
            set
            {
                mParameter = value;
                ThrowPropertyChangedEvent("Parameter");
            }
        }

        /// <summary>
        /// Returns if an error occurred.
        /// </summary>
        public bool ErrorExists
        {
            // True only when there is a model, it has a result, and that result carries an
            // exception. Having no result yet counts as no error.
            get { return Model != null && Model.Result != null && Model.Result.Exception != null; }
        }

        /// <summary>
        /// Stores the data transfer object.
        /// </summary>
        public ACommand Model { get; set; }

       /// <summary>
       /// Sets the data transfer object and derives the descriptive properties.
       /// </summary>
       /// <param name="pModel">The command model.</param>
        public void SetValues(ACommand pModel)
        {
            // The name and description are copied once and are not updated again if Model's fields
            // change afterwards; call SetValues again to refresh them.
            Model = pModel;
            Name = Model.CommandName;
            Description = Model.Description;
        }

       /// <summary>
       /// Returns the command.
       /// </summary>
       /// <returns>The command.</returns>
        public ACommand ToDataTransferObject()
        {
            // The parameter is written back into the model before the model is returned, so edits
            // made in the view reach the device command. This changes Model itself; it does not
            // return a copy.
            Model.Parameter = ParameterFactory.ToModel(Parameter);
            return Model;
        }
    }
}
