/*
 * Presents a ValidationTestList as a list of ValidationTestVM items and offers commands that start
 * those tests. The constructor stores the owner, then SetValues builds one item per test, passing
 * this list to each item. ToDataTransferObject returns the model object that was given, or the
 * empty one made for null. Both commands are built on first access and only start tests that are
 * not already running.
 */
using System;
using System.Collections.Generic;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.General.Validation;

namespace GUI_Common_Journal.JournalModels.General.Validation.Validator.Test.TestList
{
    public class ValidationTestListVM : ListVM<ValidationTestVM>, IConvertableViewModel<ValidationTestList>
    {
        public JournalModelValidatorVM Owner { get; set; }


        public ValidationTestListVM(ValidationTestList pAppliedTests, JournalModelValidatorVM pOwner)
        {
            this.Owner = pOwner;
            this.SetValues(pAppliedTests);
        }

        //commands
        private RelayCommand mRunAllTestsCommand;
        public RelayCommand RunSelectedTestCommand
        {
            get
            {
                // Built once and then reused, so every binding gets the same command instance.
                if (mRunSelectedTestCommand == null)
                    mRunSelectedTestCommand = new RelayCommand(new Action<object>(this.RunSelectedTestCommandExecute), new Predicate<object>(this.RunSelectedTestCommandCanExecute));
                return mRunSelectedTestCommand;
            }
        }

        private RelayCommand mRunSelectedTestCommand;

        private void RunSelectedTestCommandExecute(object pObj)
        {
            if (this.Items != null)
            {
                foreach (ValidationTestVM vtest in this.Items)
                {
                    // Null entries and unselected tests are skipped, and a test that is still
                    // running is not started again.
                    if (vtest != null && vtest.IsSelected && !vtest.IsRunning())
                        vtest.Run();
                }
            }
        }

        /// <summary>
        /// True as soon as one selected test is idle; for example, if both selected tests are
        /// running, this gives false and the command is disabled.
        /// </summary>
        private bool RunSelectedTestCommandCanExecute(object pObj)
        {
            if (this.Items != null)
            {
                foreach (ValidationTestVM vtest in this.Items)
                {
                    if (vtest != null && vtest.IsSelected && !vtest.IsRunning())
                        return true;
                }
            }
            return false;
        }



        public RelayCommand RunAllTestsCommand
        {
            get
            {
                if (mRunAllTestsCommand == null)
                    mRunAllTestsCommand = new RelayCommand(new Action<object>(this.RunAllTestsCommandExecute), new Predicate<object>(this.RunAllTestsCommandCanExecute));
                return mRunAllTestsCommand;
            }
        }

        private void RunAllTestsCommandExecute(object pObj)
        {
            if (this.Items != null)
            {
                foreach (ValidationTestVM vtest in this.Items)
                {
                    if (!vtest.IsRunning())
                        vtest.Run();
                }
            }
        }

        /// <summary>
        /// An empty or null Items list gives false, as does a list where every test is running.
        /// </summary>
        private bool RunAllTestsCommandCanExecute(object pObj)
        {
            if (this.Items != null)
            {
                foreach (ValidationTestVM vtest in this.Items)
                {
                    if (!vtest.IsRunning())
                        return true;
                }
            }
            return false;
        }

        #region IConversion
        public ValidationTestList Model { get; set; }
        
        public void SetValues(ValidationTestList pModel)
        {
            // Replacing null with an empty list keeps Model non-null; the loop then adds no items.
            if (pModel == null) pModel = new ValidationTestList();
            this.Model = pModel;
            foreach (AValidationTest item in (List<AValidationTest>)pModel)
            {
                ValidationTestVM test = new ValidationTestVM(item, this);
                // Each item is added after any items the list already holds.
                Add(test);
            }
            return;
        }
        public ValidationTestList ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
    }
}
