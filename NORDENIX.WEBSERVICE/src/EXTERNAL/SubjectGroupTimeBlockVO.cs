namespace NORDENIX.WEBSERVICE.EXTERNAL
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class SubjectGroupTimeBlockVO {
        
        private string subject_Sub_Group_CodeField;
        
        private string subject_Group_CodeField;
        
        private string block_DescriptionField;
        
        private string subject_CodeField;
        
        private int mOIField;
        
        private string school_YearField;
        
        private int school_LevelField;
        
        private int school_SessionField;
        
        private string class_LevelField;

        /// <remarks/>
        public string Subject_Sub_Group_Code {
            get {
                return this.subject_Sub_Group_CodeField;
            }
            set {
                this.subject_Sub_Group_CodeField = value;
            }
        }

        /// <remarks/>
        public string Subject_Group_Code {
            get {
                return this.subject_Group_CodeField;
            }
            set {
                this.subject_Group_CodeField = value;
            }
        }

        /// <remarks/>
        public string Block_Description {
            get {
                return this.block_DescriptionField;
            }
            set {
                this.block_DescriptionField = value;
            }
        }

        /// <remarks/>
        public string Subject_Code {
            get {
                return this.subject_CodeField;
            }
            set {
                this.subject_CodeField = value;
            }
        }

        /// <remarks/>
        public int MOI {
            get {
                return this.mOIField;
            }
            set {
                this.mOIField = value;
            }
        }

        /// <remarks/>
        public string School_Year {
            get {
                return this.school_YearField;
            }
            set {
                this.school_YearField = value;
            }
        }

        /// <remarks/>
        public int School_Level {
            get {
                return this.school_LevelField;
            }
            set {
                this.school_LevelField = value;
            }
        }

        /// <remarks/>
        public int School_Session {
            get {
                return this.school_SessionField;
            }
            set {
                this.school_SessionField = value;
            }
        }

        /// <remarks/>
        public string Class_Level {
            get {
                return this.class_LevelField;
            }
            set {
                this.class_LevelField = value;
            }
        }
    }
}
