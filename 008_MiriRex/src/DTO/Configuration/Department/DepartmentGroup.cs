/*
 * Holds a department group's name, ID and two output locations; each location is stored as an int
 * and exposed as an enum view of that same int. Only Name raises PropertyChanged.
 */
using MiriRex.Enum;
using System.ComponentModel;

namespace MiriRex.DTO.Configuration.Department
{
    public class DepartmentGroup : INotifyPropertyChanged
    {
        private string mName;

        public string Name
        {
            get { return mName; }
            set {
                mName = value;
                // Raised on every set, even when the value is unchanged.
                OnPropertyChanged(new PropertyChangedEventArgs("Name"));
            }
        }
        public int GroupID { get; set; }
        public int OutputLocationAsInt { get; set; }
        public ECRConfigurationSwitches.OutputLocation OutputLocation
        {
            // The cast does no range check, so an int with no matching enum member passes through
            // unchanged.
            get { return (ECRConfigurationSwitches.OutputLocation)OutputLocationAsInt; }
            set { OutputLocationAsInt = (int)value; }
        }
        public int OutputLocation1280AsInt { get; set; }
        public ECRConfigurationSwitches.OutputLocation1280 OutputLocation1280
        {
            get { return (ECRConfigurationSwitches.OutputLocation1280)OutputLocation1280AsInt; }
            set { OutputLocation1280AsInt = (int)value; }
        }

		public event PropertyChangedEventHandler PropertyChanged;
		public void OnPropertyChanged(PropertyChangedEventArgs pE) => PropertyChanged?.Invoke(this, pE);


		/// <summary>
		/// Copies Name, OutputLocation and GroupID; OutputLocation1280AsInt keeps its default of 0.
		/// </summary>
		public DepartmentGroup(DepartmentGroup pDto)
        {
            Name = pDto.Name;
            OutputLocation = pDto.OutputLocation;
            GroupID = pDto.GroupID;
        }

        public DepartmentGroup()
        {
        }
	}
}
