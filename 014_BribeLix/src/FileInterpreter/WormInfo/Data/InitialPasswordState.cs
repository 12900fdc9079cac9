/*
 * Holds three flags telling whether the PUK, the admin PIN and the time admin PIN have been
 * changed, with a text dump and a check that all three are true.
 */
namespace BribeLix.FileInterpreter.WormInfo.Data
{
    public class InitialPasswordState
    {
        public bool PUKChanged { get; set; }
        public bool AdminPinChanged { get; set; }
        public bool TimeAdminPinChanged { get; set; }

        public override string ToString()
        {
            var ret = "";
            ret += $"PUKChanged: {PUKChanged.ToString()}\n";
            ret += $"AdminPinChanged: {AdminPinChanged.ToString()}\n";
            ret += $"TimeAdminPinChanged: {TimeAdminPinChanged.ToString()}\n";
            return ret;
        }

        public bool AllCredentialsChanged()
        {
            return (this.PUKChanged && this.AdminPinChanged && this.TimeAdminPinChanged);
        }

    }
}
