// Stand-in for the part of the wsdl.exe proxy output that Reference.cs names but lacks: the event arguments of
// the asynchronous Retrieve calls, in wsdl.exe's usual shape.
namespace NORDENIX.WEBSERVICE.EXTERNAL
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RetrieveMasterTimetableCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal RetrieveMasterTimetableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public MasterTimetableVO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((MasterTimetableVO[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RetrieveSchoolDefinedSubjectCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal RetrieveSchoolDefinedSubjectCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public SchoolDefinedSubjectVO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SchoolDefinedSubjectVO[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RetrieveStudentParticularCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal RetrieveStudentParticularCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public StudentParticularVO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((StudentParticularVO[])(this.results[0]));
            }
        }
    }
}
