namespace SelroLia.Licensing.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически с помощью класса StronglyTypedResourceBuilder
    // с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ресурсов .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelroLia.Licensing.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Activate {
            get {
                return ResourceManager.GetString("Activate", resourceCulture);
            }
        }
        
        public static string ActivateAnotherKey {
            get {
                return ResourceManager.GetString("ActivateAnotherKey", resourceCulture);
            }
        }
        
        public static string ActivateProgram {
            get {
                return ResourceManager.GetString("ActivateProgram", resourceCulture);
            }
        }
        
        public static string ActivatePrompt {
            get {
                return ResourceManager.GetString("ActivatePrompt", resourceCulture);
            }
        }
        
        public static string ActivateSoftwareKey {
            get {
                return ResourceManager.GetString("ActivateSoftwareKey", resourceCulture);
            }
        }
        
        public static string ActivateSoftwareKeyHint {
            get {
                return ResourceManager.GetString("ActivateSoftwareKeyHint", resourceCulture);
            }
        }
        
        public static string ActivationEmail {
            get {
                return ResourceManager.GetString("ActivationEmail", resourceCulture);
            }
        }
        
        public static string AdditionalInfoLabel {
            get {
                return ResourceManager.GetString("AdditionalInfoLabel", resourceCulture);
            }
        }
        
        public static string AdminRightsNeededForEdit {
            get {
                return ResourceManager.GetString("AdminRightsNeededForEdit", resourceCulture);
            }
        }
        
        public static string AllProducts {
            get {
                return ResourceManager.GetString("AllProducts", resourceCulture);
            }
        }
        
        public static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }
        
        public static string Auto {
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }
        
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        public static string BeginTrial {
            get {
                return ResourceManager.GetString("BeginTrial", resourceCulture);
            }
        }
        
        public static string BeginTrialHint {
            get {
                return ResourceManager.GetString("BeginTrialHint", resourceCulture);
            }
        }
        
        public static string Browser {
            get {
                return ResourceManager.GetString("Browser", resourceCulture);
            }
        }
        
        public static string BrowserNotFound {
            get {
                return ResourceManager.GetString("BrowserNotFound", resourceCulture);
            }
        }
        
        public static string Buy {
            get {
                return ResourceManager.GetString("Buy", resourceCulture);
            }
        }
        
        public static string BuyHint {
            get {
                return ResourceManager.GetString("BuyHint", resourceCulture);
            }
        }
        
        public static string BuyHint2 {
            get {
                return ResourceManager.GetString("BuyHint2", resourceCulture);
            }
        }
        
        public static string BuyHint3 {
            get {
                return ResourceManager.GetString("BuyHint3", resourceCulture);
            }
        }
        
        public static string BuyUri {
            get {
                return ResourceManager.GetString("BuyUri", resourceCulture);
            }
        }
        
        public static string C2vError {
            get {
                return ResourceManager.GetString("C2vError", resourceCulture);
            }
        }
        
        public static string ContinueTrial {
            get {
                return ResourceManager.GetString("ContinueTrial", resourceCulture);
            }
        }
        
        public static string ContinueTrialWithoutRegistration {
            get {
                return ResourceManager.GetString("ContinueTrialWithoutRegistration", resourceCulture);
            }
        }
        
        public static string ContinueWorkChoice {
            get {
                return ResourceManager.GetString("ContinueWorkChoice", resourceCulture);
            }
        }
        
        public static string CopyToClipboard {
            get {
                return ResourceManager.GetString("CopyToClipboard", resourceCulture);
            }
        }
        
        public static string CreateFingerprint {
            get {
                return ResourceManager.GetString("CreateFingerprint", resourceCulture);
            }
        }
        
        public static string CurrentUser {
            get {
                return ResourceManager.GetString("CurrentUser", resourceCulture);
            }
        }
        
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        public static string DayLeft {
            get {
                return ResourceManager.GetString("DayLeft", resourceCulture);
            }
        }
        
        public static string DayLeft1 {
            get {
                return ResourceManager.GetString("DayLeft1", resourceCulture);
            }
        }
        
        public static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        public static string Days2 {
            get {
                return ResourceManager.GetString("Days2", resourceCulture);
            }
        }
        
        public static string DaysLeft {
            get {
                return ResourceManager.GetString("DaysLeft", resourceCulture);
            }
        }
        
        public static string DaysLeft1 {
            get {
                return ResourceManager.GetString("DaysLeft1", resourceCulture);
            }
        }
        
        public static string Documentation {
            get {
                return ResourceManager.GetString("Documentation", resourceCulture);
            }
        }
        
        public static string DocumentationLinux {
            get {
                return ResourceManager.GetString("DocumentationLinux", resourceCulture);
            }
        }
        
        public static string DocumentationLinuxUri {
            get {
                return ResourceManager.GetString("DocumentationLinuxUri", resourceCulture);
            }
        }
        
        public static string DocumentationUri {
            get {
                return ResourceManager.GetString("DocumentationUri", resourceCulture);
            }
        }
        
        public static string EmailTrialRequest {
            get {
                return ResourceManager.GetString("EmailTrialRequest", resourceCulture);
            }
        }
        
        public static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        public static string FailedURL {
            get {
                return ResourceManager.GetString("FailedURL", resourceCulture);
            }
        }
        
        public static string FillAllFields {
            get {
                return ResourceManager.GetString("FillAllFields", resourceCulture);
            }
        }
        
        public static string FirstNameLabel {
            get {
                return ResourceManager.GetString("FirstNameLabel", resourceCulture);
            }
        }
        
        public static string FoundKeysList {
            get {
                return ResourceManager.GetString("FoundKeysList", resourceCulture);
            }
        }
        
        public static string GetVersionError {
            get {
                return ResourceManager.GetString("GetVersionError", resourceCulture);
            }
        }
        
        public static string GuardantKeyDetailsUri {
            get {
                return ResourceManager.GetString("GuardantKeyDetailsUri", resourceCulture);
            }
        }
        
        public static string HaspKeyDetailsUri {
            get {
                return ResourceManager.GetString("HaspKeyDetailsUri", resourceCulture);
            }
        }
        
        public static string InvalidActivationCode {
            get {
                return ResourceManager.GetString("InvalidActivationCode", resourceCulture);
            }
        }
        
        public static string KeyAddress {
            get {
                return ResourceManager.GetString("KeyAddress", resourceCulture);
            }
        }
        
        public static string KeyDetails {
            get {
                return ResourceManager.GetString("KeyDetails", resourceCulture);
            }
        }
        
        public static string KeyID {
            get {
                return ResourceManager.GetString("KeyID", resourceCulture);
            }
        }
        
        public static string KeyNeeded {
            get {
                return ResourceManager.GetString("KeyNeeded", resourceCulture);
            }
        }
        
        public static string KeyNeededStudent {
            get {
                return ResourceManager.GetString("KeyNeededStudent", resourceCulture);
            }
        }
        
        public static string KeyNeededStudentShort {
            get {
                return ResourceManager.GetString("KeyNeededStudentShort", resourceCulture);
            }
        }
        
        public static string KeyNotFoundCheckSearchOptions {
            get {
                return ResourceManager.GetString("KeyNotFoundCheckSearchOptions", resourceCulture);
            }
        }
        
        public static string KeySearchOptions {
            get {
                return ResourceManager.GetString("KeySearchOptions", resourceCulture);
            }
        }
        
        public static string KeyType {
            get {
                return ResourceManager.GetString("KeyType", resourceCulture);
            }
        }
        
        public static string KeyTypeHL {
            get {
                return ResourceManager.GetString("KeyTypeHL", resourceCulture);
            }
        }
        
        public static string KeyTypeHLObsolete {
            get {
                return ResourceManager.GetString("KeyTypeHLObsolete", resourceCulture);
            }
        }
        
        public static string KeyTypeSL {
            get {
                return ResourceManager.GetString("KeyTypeSL", resourceCulture);
            }
        }
        
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        public static string LastNameLabel {
            get {
                return ResourceManager.GetString("LastNameLabel", resourceCulture);
            }
        }
        
        public static string LicenceNotFound {
            get {
                return ResourceManager.GetString("LicenceNotFound", resourceCulture);
            }
        }
        
        public static string LocalMachine {
            get {
                return ResourceManager.GetString("LocalMachine", resourceCulture);
            }
        }
        
        public static string LongTrialActivationCode {
            get {
                return ResourceManager.GetString("LongTrialActivationCode", resourceCulture);
            }
        }
        
        public static string MachineNameLabel {
            get {
                return ResourceManager.GetString("MachineNameLabel", resourceCulture);
            }
        }
        
        public static string MailLabel {
            get {
                return ResourceManager.GetString("MailLabel", resourceCulture);
            }
        }
        
        public static string MailLabelStudent {
            get {
                return ResourceManager.GetString("MailLabelStudent", resourceCulture);
            }
        }
        
        public static string MailSubject {
            get {
                return ResourceManager.GetString("MailSubject", resourceCulture);
            }
        }
        
        public static string MailSubjectForTrial {
            get {
                return ResourceManager.GetString("MailSubjectForTrial", resourceCulture);
            }
        }
        
        public static string MailToAddress {
            get {
                return ResourceManager.GetString("MailToAddress", resourceCulture);
            }
        }
        
        public static string MessageWindowIsOpen {
            get {
                return ResourceManager.GetString("MessageWindowIsOpen", resourceCulture);
            }
        }
        
        public static string NoKeysFound {
            get {
                return ResourceManager.GetString("NoKeysFound", resourceCulture);
            }
        }
        
        public static string NoSlKeys {
            get {
                return ResourceManager.GetString("NoSlKeys", resourceCulture);
            }
        }
        
        public static string NotSet {
            get {
                return ResourceManager.GetString("NotSet", resourceCulture);
            }
        }
        
        public static string OldDriverMessage {
            get {
                return ResourceManager.GetString("OldDriverMessage", resourceCulture);
            }
        }
        
        public static string OrganizationLabel {
            get {
                return ResourceManager.GetString("OrganizationLabel", resourceCulture);
            }
        }
        
        public static string PasteFromBuffer {
            get {
                return ResourceManager.GetString("PasteFromBuffer", resourceCulture);
            }
        }
        
        public static string ProgramKeyActivation {
            get {
                return ResourceManager.GetString("ProgramKeyActivation", resourceCulture);
            }
        }
        
        public static string ProgramKeyActivationStudent {
            get {
                return ResourceManager.GetString("ProgramKeyActivationStudent", resourceCulture);
            }
        }
        
        public static string ProgramKeyTransfer {
            get {
                return ResourceManager.GetString("ProgramKeyTransfer", resourceCulture);
            }
        }
        
        public static string ProgramKeyTransferDescription {
            get {
                return ResourceManager.GetString("ProgramKeyTransferDescription", resourceCulture);
            }
        }
        
        public static string RecipientFileFilter {
            get {
                return ResourceManager.GetString("RecipientFileFilter", resourceCulture);
            }
        }
        
        public static string RecipientFileTitle {
            get {
                return ResourceManager.GetString("RecipientFileTitle", resourceCulture);
            }
        }
        
        public static string RegisterAndProceed {
            get {
                return ResourceManager.GetString("RegisterAndProceed", resourceCulture);
            }
        }
        
        public static string RegisterAndProceedToolTip {
            get {
                return ResourceManager.GetString("RegisterAndProceedToolTip", resourceCulture);
            }
        }
        
        public static string Rehost {
            get {
                return ResourceManager.GetString("Rehost", resourceCulture);
            }
        }
        
        public static string RehostError {
            get {
                return ResourceManager.GetString("RehostError", resourceCulture);
            }
        }
        
        public static string RehostFileFilter {
            get {
                return ResourceManager.GetString("RehostFileFilter", resourceCulture);
            }
        }
        
        public static string RehostFileTitle {
            get {
                return ResourceManager.GetString("RehostFileTitle", resourceCulture);
            }
        }
        
        public static string RetrySearch {
            get {
                return ResourceManager.GetString("RetrySearch", resourceCulture);
            }
        }
        
        public static string RetrySearchHint {
            get {
                return ResourceManager.GetString("RetrySearchHint", resourceCulture);
            }
        }
        
        public static string SaveFingerprint {
            get {
                return ResourceManager.GetString("SaveFingerprint", resourceCulture);
            }
        }
        
        public static string SaveFingerprintButton {
            get {
                return ResourceManager.GetString("SaveFingerprintButton", resourceCulture);
            }
        }
        
        public static string SaveFingerPrintCommandHint {
            get {
                return ResourceManager.GetString("SaveFingerPrintCommandHint", resourceCulture);
            }
        }
        
        public static string SaveFingerPrintCommandName {
            get {
                return ResourceManager.GetString("SaveFingerPrintCommandName", resourceCulture);
            }
        }
        
        public static string SelectBrowser {
            get {
                return ResourceManager.GetString("SelectBrowser", resourceCulture);
            }
        }
        
        public static string SelectKeyCommandHint {
            get {
                return ResourceManager.GetString("SelectKeyCommandHint", resourceCulture);
            }
        }
        
        public static string SelectKeyCommandName {
            get {
                return ResourceManager.GetString("SelectKeyCommandName", resourceCulture);
            }
        }
        
        public static string SelectKeyForRehost {
            get {
                return ResourceManager.GetString("SelectKeyForRehost", resourceCulture);
            }
        }
        
        public static string SelectKeyForRehostComment {
            get {
                return ResourceManager.GetString("SelectKeyForRehostComment", resourceCulture);
            }
        }
        
        public static string SendComment {
            get {
                return ResourceManager.GetString("SendComment", resourceCulture);
            }
        }
        
        public static string SendingNotAvailable {
            get {
                return ResourceManager.GetString("SendingNotAvailable", resourceCulture);
            }
        }
        
        public static string ShortExpired {
            get {
                return ResourceManager.GetString("ShortExpired", resourceCulture);
            }
        }
        
        public static string ShortTrialLicence {
            get {
                return ResourceManager.GetString("ShortTrialLicence", resourceCulture);
            }
        }
        
        public static string ShortTrialLicenceEndsHint {
            get {
                return ResourceManager.GetString("ShortTrialLicenceEndsHint", resourceCulture);
            }
        }
        
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        public static string TransferStep1CommandHint {
            get {
                return ResourceManager.GetString("TransferStep1CommandHint", resourceCulture);
            }
        }
        
        public static string TransferStep1CommandName {
            get {
                return ResourceManager.GetString("TransferStep1CommandName", resourceCulture);
            }
        }
        
        public static string TransferStep2CommandHint {
            get {
                return ResourceManager.GetString("TransferStep2CommandHint", resourceCulture);
            }
        }
        
        public static string TransferStep2CommandName {
            get {
                return ResourceManager.GetString("TransferStep2CommandName", resourceCulture);
            }
        }
        
        public static string TransferStep3CommandHint {
            get {
                return ResourceManager.GetString("TransferStep3CommandHint", resourceCulture);
            }
        }
        
        public static string TransferStep3CommandName {
            get {
                return ResourceManager.GetString("TransferStep3CommandName", resourceCulture);
            }
        }
        
        public static string TrialActivationEmail {
            get {
                return ResourceManager.GetString("TrialActivationEmail", resourceCulture);
            }
        }
        
        public static string TrialActivationError {
            get {
                return ResourceManager.GetString("TrialActivationError", resourceCulture);
            }
        }
        
        public static string TrialLicence {
            get {
                return ResourceManager.GetString("TrialLicence", resourceCulture);
            }
        }
        
        public static string TrialLicenceEnds {
            get {
                return ResourceManager.GetString("TrialLicenceEnds", resourceCulture);
            }
        }
        
        public static string TrialLicenceEndsHint {
            get {
                return ResourceManager.GetString("TrialLicenceEndsHint", resourceCulture);
            }
        }
        
        public static string TrialLicenceExpired {
            get {
                return ResourceManager.GetString("TrialLicenceExpired", resourceCulture);
            }
        }
        
        public static string TrialNotSupported {
            get {
                return ResourceManager.GetString("TrialNotSupported", resourceCulture);
            }
        }
        
        public static string TrialRequestComment {
            get {
                return ResourceManager.GetString("TrialRequestComment", resourceCulture);
            }
        }
        
        public static string TrialRequestHeader {
            get {
                return ResourceManager.GetString("TrialRequestHeader", resourceCulture);
            }
        }
        
        public static string Troubleshooting {
            get {
                return ResourceManager.GetString("Troubleshooting", resourceCulture);
            }
        }
    }
}
