namespace NORDENIX.RESOURCE {
    /// <summary>
    ///   一個強類型的資源類別，用於查詢當地語系化的字串等等。
    /// </summary>
    // 這個類別是透過 StronglyTypedResourceBuilder
    // 類別透過類似 ResGen 或 Visual Studio 的工具自動產生。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，然後
    // 重新執行 ResGen (以 /str 選項)，或重建 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ErrMessage {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ErrMessage() {
        }
        
        /// <summary>
        ///   傳回這個類別使用的、已快取的 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NORDENIX.RESOURCE.ErrMessage", typeof(ErrMessage).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   覆寫目前執行緒的 CurrentUICulture 屬性，對
        ///   所有資源查閱執行所有資源查閱。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Err0001 {
            get {
                return ResourceManager.GetString("Err0001", resourceCulture);
            }
        }
        
        internal static string Err0002 {
            get {
                return ResourceManager.GetString("Err0002", resourceCulture);
            }
        }
        
        internal static string Err0003 {
            get {
                return ResourceManager.GetString("Err0003", resourceCulture);
            }
        }
        
        internal static string Err0004 {
            get {
                return ResourceManager.GetString("Err0004", resourceCulture);
            }
        }
        
        internal static string Err0005 {
            get {
                return ResourceManager.GetString("Err0005", resourceCulture);
            }
        }
        
        internal static string Err0006 {
            get {
                return ResourceManager.GetString("Err0006", resourceCulture);
            }
        }
        
        internal static string Err0007 {
            get {
                return ResourceManager.GetString("Err0007", resourceCulture);
            }
        }
        
        internal static string Err0008 {
            get {
                return ResourceManager.GetString("Err0008", resourceCulture);
            }
        }
        
        internal static string Err0009 {
            get {
                return ResourceManager.GetString("Err0009", resourceCulture);
            }
        }
        
        internal static string Err0011 {
            get {
                return ResourceManager.GetString("Err0011", resourceCulture);
            }
        }
        
        internal static string Err0012 {
            get {
                return ResourceManager.GetString("Err0012", resourceCulture);
            }
        }
        
        internal static string Err0013 {
            get {
                return ResourceManager.GetString("Err0013", resourceCulture);
            }
        }
        
        internal static string Err0014 {
            get {
                return ResourceManager.GetString("Err0014", resourceCulture);
            }
        }
        
        internal static string Err0015 {
            get {
                return ResourceManager.GetString("Err0015", resourceCulture);
            }
        }
        
        internal static string Err0016 {
            get {
                return ResourceManager.GetString("Err0016", resourceCulture);
            }
        }
        
        internal static string Err0017 {
            get {
                return ResourceManager.GetString("Err0017", resourceCulture);
            }
        }
        
        internal static string Err0018 {
            get {
                return ResourceManager.GetString("Err0018", resourceCulture);
            }
        }
        
        internal static string Err0019 {
            get {
                return ResourceManager.GetString("Err0019", resourceCulture);
            }
        }
        
        internal static string Err0020 {
            get {
                return ResourceManager.GetString("Err0020", resourceCulture);
            }
        }
        
        internal static string Err0021 {
            get {
                return ResourceManager.GetString("Err0021", resourceCulture);
            }
        }
        
        internal static string Err0022 {
            get {
                return ResourceManager.GetString("Err0022", resourceCulture);
            }
        }
        
        internal static string Err0023 {
            get {
                return ResourceManager.GetString("Err0023", resourceCulture);
            }
        }
        
        internal static string Err0024 {
            get {
                return ResourceManager.GetString("Err0024", resourceCulture);
            }
        }
        
        internal static string Err0025 {
            get {
                return ResourceManager.GetString("Err0025", resourceCulture);
            }
        }
        
        internal static string Err0026 {
            get {
                return ResourceManager.GetString("Err0026", resourceCulture);
            }
        }
        
        internal static string Err0028 {
            get {
                return ResourceManager.GetString("Err0028", resourceCulture);
            }
        }
        
        internal static string Err0029 {
            get {
                return ResourceManager.GetString("Err0029", resourceCulture);
            }
        }
        
        internal static string Err0030 {
            get {
                return ResourceManager.GetString("Err0030", resourceCulture);
            }
        }
        
        internal static string Err0031 {
            get {
                return ResourceManager.GetString("Err0031", resourceCulture);
            }
        }
        
        internal static string Err0032 {
            get {
                return ResourceManager.GetString("Err0032", resourceCulture);
            }
        }
        
        internal static string Err0033 {
            get {
                return ResourceManager.GetString("Err0033", resourceCulture);
            }
        }
        
        internal static string Err0034 {
            get {
                return ResourceManager.GetString("Err0034", resourceCulture);
            }
        }
        
        internal static string Err0035 {
            get {
                return ResourceManager.GetString("Err0035", resourceCulture);
            }
        }
        
        internal static string Err0036 {
            get {
                return ResourceManager.GetString("Err0036", resourceCulture);
            }
        }
        
        internal static string Err0037 {
            get {
                return ResourceManager.GetString("Err0037", resourceCulture);
            }
        }
        
        internal static string Err0038 {
            get {
                return ResourceManager.GetString("Err0038", resourceCulture);
            }
        }
        
        internal static string Err0039 {
            get {
                return ResourceManager.GetString("Err0039", resourceCulture);
            }
        }
        
        internal static string Err0040 {
            get {
                return ResourceManager.GetString("Err0040", resourceCulture);
            }
        }
        
        internal static string Err0041 {
            get {
                return ResourceManager.GetString("Err0041", resourceCulture);
            }
        }
        
        internal static string Err0042 {
            get {
                return ResourceManager.GetString("Err0042", resourceCulture);
            }
        }
        
        internal static string Err0042a {
            get {
                return ResourceManager.GetString("Err0042a", resourceCulture);
            }
        }
        
        internal static string Err0043 {
            get {
                return ResourceManager.GetString("Err0043", resourceCulture);
            }
        }
        
        internal static string Err0044 {
            get {
                return ResourceManager.GetString("Err0044", resourceCulture);
            }
        }
        
        internal static string Err0045 {
            get {
                return ResourceManager.GetString("Err0045", resourceCulture);
            }
        }
        
        internal static string Err0046 {
            get {
                return ResourceManager.GetString("Err0046", resourceCulture);
            }
        }
        
        internal static string Err0047 {
            get {
                return ResourceManager.GetString("Err0047", resourceCulture);
            }
        }
        
        internal static string Err0098 {
            get {
                return ResourceManager.GetString("Err0098", resourceCulture);
            }
        }
        
        internal static string Err0099 {
            get {
                return ResourceManager.GetString("Err0099", resourceCulture);
            }
        }
        
        internal static string Err0100 {
            get {
                return ResourceManager.GetString("Err0100", resourceCulture);
            }
        }
        
        internal static string Err0101 {
            get {
                return ResourceManager.GetString("Err0101", resourceCulture);
            }
        }
        
        internal static string Err0102 {
            get {
                return ResourceManager.GetString("Err0102", resourceCulture);
            }
        }
        
        internal static string Err0103 {
            get {
                return ResourceManager.GetString("Err0103", resourceCulture);
            }
        }
        
        internal static string Err0104 {
            get {
                return ResourceManager.GetString("Err0104", resourceCulture);
            }
        }
        
        internal static string Err0105 {
            get {
                return ResourceManager.GetString("Err0105", resourceCulture);
            }
        }
        
        internal static string Err0106 {
            get {
                return ResourceManager.GetString("Err0106", resourceCulture);
            }
        }
        
        internal static string Err0201 {
            get {
                return ResourceManager.GetString("Err0201", resourceCulture);
            }
        }
        
        internal static string Err0202 {
            get {
                return ResourceManager.GetString("Err0202", resourceCulture);
            }
        }
        
        internal static string Err0203 {
            get {
                return ResourceManager.GetString("Err0203", resourceCulture);
            }
        }
        
        internal static string Err0204 {
            get {
                return ResourceManager.GetString("Err0204", resourceCulture);
            }
        }
        
        internal static string Err0205 {
            get {
                return ResourceManager.GetString("Err0205", resourceCulture);
            }
        }
        
        internal static string Err0206 {
            get {
                return ResourceManager.GetString("Err0206", resourceCulture);
            }
        }
        
        internal static string Err0208 {
            get {
                return ResourceManager.GetString("Err0208", resourceCulture);
            }
        }
        
        internal static string Err0209 {
            get {
                return ResourceManager.GetString("Err0209", resourceCulture);
            }
        }
        
        internal static string Err0210 {
            get {
                return ResourceManager.GetString("Err0210", resourceCulture);
            }
        }
        
        internal static string Err0211 {
            get {
                return ResourceManager.GetString("Err0211", resourceCulture);
            }
        }
        
        internal static string Err0212 {
            get {
                return ResourceManager.GetString("Err0212", resourceCulture);
            }
        }
        
        internal static string Err0213 {
            get {
                return ResourceManager.GetString("Err0213", resourceCulture);
            }
        }
        
        internal static string Err0214 {
            get {
                return ResourceManager.GetString("Err0214", resourceCulture);
            }
        }
        
        internal static string Err0215 {
            get {
                return ResourceManager.GetString("Err0215", resourceCulture);
            }
        }
        
        internal static string Err0216 {
            get {
                return ResourceManager.GetString("Err0216", resourceCulture);
            }
        }
        
        internal static string Err0217 {
            get {
                return ResourceManager.GetString("Err0217", resourceCulture);
            }
        }
        
        internal static string Err0218 {
            get {
                return ResourceManager.GetString("Err0218", resourceCulture);
            }
        }
        
        internal static string Err0219 {
            get {
                return ResourceManager.GetString("Err0219", resourceCulture);
            }
        }
        
        internal static string Err0220 {
            get {
                return ResourceManager.GetString("Err0220", resourceCulture);
            }
        }
        
        internal static string Err0301 {
            get {
                return ResourceManager.GetString("Err0301", resourceCulture);
            }
        }
        
        internal static string Err0302 {
            get {
                return ResourceManager.GetString("Err0302", resourceCulture);
            }
        }
        
        internal static string Err0303 {
            get {
                return ResourceManager.GetString("Err0303", resourceCulture);
            }
        }
        
        internal static string Err0304 {
            get {
                return ResourceManager.GetString("Err0304", resourceCulture);
            }
        }
        
        internal static string Err0401 {
            get {
                return ResourceManager.GetString("Err0401", resourceCulture);
            }
        }
        
        internal static string Err0402 {
            get {
                return ResourceManager.GetString("Err0402", resourceCulture);
            }
        }
        
        internal static string Err0403 {
            get {
                return ResourceManager.GetString("Err0403", resourceCulture);
            }
        }
        
        internal static string Err0404 {
            get {
                return ResourceManager.GetString("Err0404", resourceCulture);
            }
        }
        
        internal static string Err0405 {
            get {
                return ResourceManager.GetString("Err0405", resourceCulture);
            }
        }
        
        internal static string Err0406 {
            get {
                return ResourceManager.GetString("Err0406", resourceCulture);
            }
        }
        
        internal static string Err0407 {
            get {
                return ResourceManager.GetString("Err0407", resourceCulture);
            }
        }
        
        internal static string Err0408 {
            get {
                return ResourceManager.GetString("Err0408", resourceCulture);
            }
        }
        
        internal static string Err0409 {
            get {
                return ResourceManager.GetString("Err0409", resourceCulture);
            }
        }
        
        internal static string Err0410 {
            get {
                return ResourceManager.GetString("Err0410", resourceCulture);
            }
        }
        
        internal static string Err0411 {
            get {
                return ResourceManager.GetString("Err0411", resourceCulture);
            }
        }
        
        internal static string Err0412 {
            get {
                return ResourceManager.GetString("Err0412", resourceCulture);
            }
        }
        
        internal static string Err0412a {
            get {
                return ResourceManager.GetString("Err0412a", resourceCulture);
            }
        }
        
        internal static string Err0413 {
            get {
                return ResourceManager.GetString("Err0413", resourceCulture);
            }
        }
        
        internal static string Err0414 {
            get {
                return ResourceManager.GetString("Err0414", resourceCulture);
            }
        }
        
        internal static string Err0415 {
            get {
                return ResourceManager.GetString("Err0415", resourceCulture);
            }
        }
        
        internal static string Err0416 {
            get {
                return ResourceManager.GetString("Err0416", resourceCulture);
            }
        }
        
        internal static string Err0417 {
            get {
                return ResourceManager.GetString("Err0417", resourceCulture);
            }
        }
        
        internal static string Err0418 {
            get {
                return ResourceManager.GetString("Err0418", resourceCulture);
            }
        }
        
        internal static string Err0419 {
            get {
                return ResourceManager.GetString("Err0419", resourceCulture);
            }
        }
        
        internal static string Err0420 {
            get {
                return ResourceManager.GetString("Err0420", resourceCulture);
            }
        }
        
        internal static string Err0421 {
            get {
                return ResourceManager.GetString("Err0421", resourceCulture);
            }
        }
        
        internal static string Err0422 {
            get {
                return ResourceManager.GetString("Err0422", resourceCulture);
            }
        }
        
        internal static string Err0423 {
            get {
                return ResourceManager.GetString("Err0423", resourceCulture);
            }
        }
        
        internal static string Err0424 {
            get {
                return ResourceManager.GetString("Err0424", resourceCulture);
            }
        }
        
        internal static string Err0425 {
            get {
                return ResourceManager.GetString("Err0425", resourceCulture);
            }
        }
        
        internal static string Err0501a {
            get {
                return ResourceManager.GetString("Err0501a", resourceCulture);
            }
        }
        
        internal static string Err0501b {
            get {
                return ResourceManager.GetString("Err0501b", resourceCulture);
            }
        }
        
        internal static string Err0502a {
            get {
                return ResourceManager.GetString("Err0502a", resourceCulture);
            }
        }
        
        internal static string Err0502b {
            get {
                return ResourceManager.GetString("Err0502b", resourceCulture);
            }
        }
        
        internal static string Err0503 {
            get {
                return ResourceManager.GetString("Err0503", resourceCulture);
            }
        }
        
        internal static string Err0504 {
            get {
                return ResourceManager.GetString("Err0504", resourceCulture);
            }
        }
        
        internal static string Err0505 {
            get {
                return ResourceManager.GetString("Err0505", resourceCulture);
            }
        }
        
        internal static string Err0506 {
            get {
                return ResourceManager.GetString("Err0506", resourceCulture);
            }
        }
        
        internal static string Err0507 {
            get {
                return ResourceManager.GetString("Err0507", resourceCulture);
            }
        }
        
        internal static string Err0508 {
            get {
                return ResourceManager.GetString("Err0508", resourceCulture);
            }
        }
        
        internal static string Err0509 {
            get {
                return ResourceManager.GetString("Err0509", resourceCulture);
            }
        }
        
        internal static string Err0510 {
            get {
                return ResourceManager.GetString("Err0510", resourceCulture);
            }
        }
        
        internal static string Err0511 {
            get {
                return ResourceManager.GetString("Err0511", resourceCulture);
            }
        }
        
        internal static string Err0512 {
            get {
                return ResourceManager.GetString("Err0512", resourceCulture);
            }
        }
        
        internal static string Err0513 {
            get {
                return ResourceManager.GetString("Err0513", resourceCulture);
            }
        }
        
        internal static string Err0514 {
            get {
                return ResourceManager.GetString("Err0514", resourceCulture);
            }
        }
        
        internal static string Err0515 {
            get {
                return ResourceManager.GetString("Err0515", resourceCulture);
            }
        }
        
        internal static string Err0516 {
            get {
                return ResourceManager.GetString("Err0516", resourceCulture);
            }
        }
        
        internal static string Err0517 {
            get {
                return ResourceManager.GetString("Err0517", resourceCulture);
            }
        }
        
        internal static string Err0518 {
            get {
                return ResourceManager.GetString("Err0518", resourceCulture);
            }
        }
        
        internal static string Err0519 {
            get {
                return ResourceManager.GetString("Err0519", resourceCulture);
            }
        }
        
        internal static string Err0520 {
            get {
                return ResourceManager.GetString("Err0520", resourceCulture);
            }
        }
        
        internal static string Err0521 {
            get {
                return ResourceManager.GetString("Err0521", resourceCulture);
            }
        }
        
        internal static string Err0801 {
            get {
                return ResourceManager.GetString("Err0801", resourceCulture);
            }
        }
        
        internal static string Err0802 {
            get {
                return ResourceManager.GetString("Err0802", resourceCulture);
            }
        }
        
        internal static string Err0803 {
            get {
                return ResourceManager.GetString("Err0803", resourceCulture);
            }
        }
        
        internal static string Err0804 {
            get {
                return ResourceManager.GetString("Err0804", resourceCulture);
            }
        }
        
        internal static string Err0805 {
            get {
                return ResourceManager.GetString("Err0805", resourceCulture);
            }
        }
        
        internal static string Err0806 {
            get {
                return ResourceManager.GetString("Err0806", resourceCulture);
            }
        }
        
        internal static string Err0807 {
            get {
                return ResourceManager.GetString("Err0807", resourceCulture);
            }
        }
        
        internal static string Err0808 {
            get {
                return ResourceManager.GetString("Err0808", resourceCulture);
            }
        }
        
        internal static string Err0809 {
            get {
                return ResourceManager.GetString("Err0809", resourceCulture);
            }
        }
        
        internal static string Err0810 {
            get {
                return ResourceManager.GetString("Err0810", resourceCulture);
            }
        }
        
        internal static string Err0811 {
            get {
                return ResourceManager.GetString("Err0811", resourceCulture);
            }
        }
        
        internal static string Err0812 {
            get {
                return ResourceManager.GetString("Err0812", resourceCulture);
            }
        }
        
        internal static string Err0813 {
            get {
                return ResourceManager.GetString("Err0813", resourceCulture);
            }
        }
        
        internal static string Err0901 {
            get {
                return ResourceManager.GetString("Err0901", resourceCulture);
            }
        }
        
        internal static string Err0902 {
            get {
                return ResourceManager.GetString("Err0902", resourceCulture);
            }
        }
        
        internal static string Err0903 {
            get {
                return ResourceManager.GetString("Err0903", resourceCulture);
            }
        }
        
        internal static string Err0904 {
            get {
                return ResourceManager.GetString("Err0904", resourceCulture);
            }
        }
        
        internal static string Err0905 {
            get {
                return ResourceManager.GetString("Err0905", resourceCulture);
            }
        }
        
        internal static string Err0906 {
            get {
                return ResourceManager.GetString("Err0906", resourceCulture);
            }
        }
        
        internal static string Err1001 {
            get {
                return ResourceManager.GetString("Err1001", resourceCulture);
            }
        }
        
        internal static string Err1002 {
            get {
                return ResourceManager.GetString("Err1002", resourceCulture);
            }
        }
        
        internal static string Err100412 {
            get {
                return ResourceManager.GetString("Err100412", resourceCulture);
            }
        }
        
        internal static string Sys0016 {
            get {
                return ResourceManager.GetString("Sys0016", resourceCulture);
            }
        }
        
        internal static string Sys0101 {
            get {
                return ResourceManager.GetString("Sys0101", resourceCulture);
            }
        }
        
        internal static string Sys0102 {
            get {
                return ResourceManager.GetString("Sys0102", resourceCulture);
            }
        }
        
        internal static string Sys0103 {
            get {
                return ResourceManager.GetString("Sys0103", resourceCulture);
            }
        }
        
        internal static string Sys0104 {
            get {
                return ResourceManager.GetString("Sys0104", resourceCulture);
            }
        }
        
        internal static string Sys0401 {
            get {
                return ResourceManager.GetString("Sys0401", resourceCulture);
            }
        }
        
        internal static string Sys0501 {
            get {
                return ResourceManager.GetString("Sys0501", resourceCulture);
            }
        }
        
        internal static string Sys0502 {
            get {
                return ResourceManager.GetString("Sys0502", resourceCulture);
            }
        }
        
        internal static string Sys0503 {
            get {
                return ResourceManager.GetString("Sys0503", resourceCulture);
            }
        }
        
        internal static string Sys0504 {
            get {
                return ResourceManager.GetString("Sys0504", resourceCulture);
            }
        }
        
        internal static string Sys0505 {
            get {
                return ResourceManager.GetString("Sys0505", resourceCulture);
            }
        }
        
        internal static string Sys0506 {
            get {
                return ResourceManager.GetString("Sys0506", resourceCulture);
            }
        }
        
        internal static string Sys0601 {
            get {
                return ResourceManager.GetString("Sys0601", resourceCulture);
            }
        }
        
        internal static string Sys0801 {
            get {
                return ResourceManager.GetString("Sys0801", resourceCulture);
            }
        }
        
        internal static string Sys0803 {
            get {
                return ResourceManager.GetString("Sys0803", resourceCulture);
            }
        }
        
        internal static string Sys0804 {
            get {
                return ResourceManager.GetString("Sys0804", resourceCulture);
            }
        }
        
        internal static string Sys0999 {
            get {
                return ResourceManager.GetString("Sys0999", resourceCulture);
            }
        }
        
        internal static string Sys9999 {
            get {
                return ResourceManager.GetString("Sys9999", resourceCulture);
            }
        }
    }
}
