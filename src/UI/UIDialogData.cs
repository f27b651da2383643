namespace Game.UI {
    public partial class UIDialog {
        /// <summary>
        /// Data a dialog's Show receives; each dialog that needs some defines its own class.
        /// </summary>
        public interface IDialogData {
        }
    }
}
