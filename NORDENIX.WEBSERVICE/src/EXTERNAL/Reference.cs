namespace NORDENIX.WEBSERVICE.EXTERNAL {
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
  public class MasterTimetableVO {
    
    private string data_Set_NameField;
    
    private string summer_Winter_IndicatorField;
    
    private string subject_CodeField;
    
    private string subject_Short_Name_ENGField;
    
    private string subject_Short_Name_CHIField;
    
    private string nordeNix_Subject_Group_CodeField;
    
    private string subject_BlockField;
    
    private string nordeNix_Combined_Science_CodeField;
    
    private string class_NameField;
    
    private string day_NumberField;
    
    private int day_OrderField;
    
    private string timetable_Element_TypeField;
    
    private int class_LengthField;
    
    private int start_HourField;
    
    private int start_MinuteField;
    
    private int end_HourField;
    
    private int end_MinuteField;
    
    private int durationField;
    
    private string room_CodeField;
    
    private string teacher_Short_NameField;
    
    private string is_Alternate_WeekField;
    
    private int school_YearField;
    
    private string school_LevelField;
    
    private string school_SessionField;
    
    private string class_LevelField;
    
    /// <remarks/>
    public string Data_Set_Name {
      get {
        return this.data_Set_NameField;
      }
      set {
        this.data_Set_NameField = value;
      }
    }
    
    /// <remarks/>
    public string Summer_Winter_Indicator {
      get {
        return this.summer_Winter_IndicatorField;
      }
      set {
        this.summer_Winter_IndicatorField = value;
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
    public string Subject_Short_Name_ENG {
      get {
        return this.subject_Short_Name_ENGField;
      }
      set {
        this.subject_Short_Name_ENGField = value;
      }
    }
    
    /// <remarks/>
    public string Subject_Short_Name_CHI {
      get {
        return this.subject_Short_Name_CHIField;
      }
      set {
        this.subject_Short_Name_CHIField = value;
      }
    }
    
    /// <remarks/>
    public string NORDENIX_Subject_Group_Code {
      get {
        return this.nordeNix_Subject_Group_CodeField;
      }
      set {
        this.nordeNix_Subject_Group_CodeField = value;
      }
    }
    
    /// <remarks/>
    public string Subject_Block {
      get {
        return this.subject_BlockField;
      }
      set {
        this.subject_BlockField = value;
      }
    }
    
    /// <remarks/>
    public string NORDENIX_Combined_Science_Code {
      get {
        return this.nordeNix_Combined_Science_CodeField;
      }
      set {
        this.nordeNix_Combined_Science_CodeField = value;
      }
    }
    
    /// <remarks/>
    public string Class_Name {
      get {
        return this.class_NameField;
      }
      set {
        this.class_NameField = value;
      }
    }
    
    /// <remarks/>
    public string Day_Number {
      get {
        return this.day_NumberField;
      }
      set {
        this.day_NumberField = value;
      }
    }
    
    /// <remarks/>
    public int Day_Order {
      get {
        return this.day_OrderField;
      }
      set {
        this.day_OrderField = value;
      }
    }
    
    /// <remarks/>
    public string Timetable_Element_Type {
      get {
        return this.timetable_Element_TypeField;
      }
      set {
        this.timetable_Element_TypeField = value;
      }
    }
    
    /// <remarks/>
    public int Class_Length {
      get {
        return this.class_LengthField;
      }
      set {
        this.class_LengthField = value;
      }
    }
    
    /// <remarks/>
    public int Start_Hour {
      get {
        return this.start_HourField;
      }
      set {
        this.start_HourField = value;
      }
    }
    
    /// <remarks/>
    public int Start_Minute {
      get {
        return this.start_MinuteField;
      }
      set {
        this.start_MinuteField = value;
      }
    }
    
    /// <remarks/>
    public int End_Hour {
      get {
        return this.end_HourField;
      }
      set {
        this.end_HourField = value;
      }
    }
    
    /// <remarks/>
    public int End_Minute {
      get {
        return this.end_MinuteField;
      }
      set {
        this.end_MinuteField = value;
      }
    }
    
    /// <remarks/>
    public int Duration {
      get {
        return this.durationField;
      }
      set {
        this.durationField = value;
      }
    }
    
    /// <remarks/>
    public string Room_Code {
      get {
        return this.room_CodeField;
      }
      set {
        this.room_CodeField = value;
      }
    }
    
    /// <remarks/>
    public string Teacher_Short_Name {
      get {
        return this.teacher_Short_NameField;
      }
      set {
        this.teacher_Short_NameField = value;
      }
    }
    
    /// <remarks/>
    public string Is_Alternate_Week {
      get {
        return this.is_Alternate_WeekField;
      }
      set {
        this.is_Alternate_WeekField = value;
      }
    }
    
    /// <remarks/>
    public int School_Year {
      get {
        return this.school_YearField;
      }
      set {
        this.school_YearField = value;
      }
    }
    
    /// <remarks/>
    public string School_Level {
      get {
        return this.school_LevelField;
      }
      set {
        this.school_LevelField = value;
      }
    }
    
    /// <remarks/>
    public string School_Session {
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

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
  public class SchoolDefinedSubjectVO {
    
    private string subject_CodeField;
    
    private string description_ENGField;
    
    private string description_CHIField;
    
    private string subject_Abbreviated_Name_ENGField;
    
    private string subject_Abbreviated_Name_CHIField;
    
    private string subject_Short_Name_ENGField;
    
    private string subject_Short_Name_CHIField;
    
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
    public string Subject_Abbreviated_Name_ENG {
      get {
        return this.subject_Abbreviated_Name_ENGField;
      }
      set {
        this.subject_Abbreviated_Name_ENGField = value;
      }
    }
    
    /// <remarks/>
    public string Subject_Abbreviated_Name_CHI {
      get {
        return this.subject_Abbreviated_Name_CHIField;
      }
      set {
        this.subject_Abbreviated_Name_CHIField = value;
      }
    }
    
    /// <remarks/>
    public string Description_ENG {
      get {
        return this.description_ENGField;
      }
      set {
        this.description_ENGField = value;
      }
    }
    
    /// <remarks/>
    public string Description_CHI {
      get {
        return this.description_CHIField;
      }
      set {
        this.description_CHIField = value;
      }
    }
    
    /// <remarks/>
    public string Subject_Short_Name_ENG {
      get {
        return this.subject_Short_Name_ENGField;
      }
      set {
        this.subject_Short_Name_ENGField = value;
      }
    }
    
    /// <remarks/>
    public string Subject_Short_Name_CHI {
      get {
        return this.subject_Short_Name_CHIField;
      }
      set {
        this.subject_Short_Name_CHIField = value;
      }
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
  public class StudentS3ResultVO {
    
    private string reg_NumberField;
    
    private string s3_Subject_CodeField;
    
    private string score_ATA1Field;
    
    private string score_ATA2Field;
    
    private string score_ATA3Field;
    
    private string score_ATA4Field;
    
    private string score_ATA5Field;
    
    private string score_ATA6Field;
    
    private string score_ATA7Field;
    
    private string score_ATA8Field;
    
    private string score_ATA9Field;
    
    private string score_ATA10Field;
    
    private string score_ATA11Field;
    
    private string score_ATA12Field;
    
    private string score_ATA13Field;
    
    private string score_ATA14Field;
    
    private string score_ATA15Field;
    
    private string score_ATA16Field;
    
    private string score_ATA17Field;
    
    private string score_ATA18Field;
    
    private string score_ATA19Field;
    
    private string score_ATA20Field;
    
    private string score_ATA21Field;
    
    private string score_ATA22Field;
    
    private string score_ATA23Field;
    
    private string score_ATA24Field;
    
    private string score_ATA25Field;
    
    private string score_ATA26Field;
    
    /// <remarks/>
    public string Reg_Number {
      get {
        return this.reg_NumberField;
      }
      set {
        this.reg_NumberField = value;
      }
    }
    
    /// <remarks/>
    public string Subject_Code {
      get {
        return this.s3_Subject_CodeField;
      }
      set {
        this.s3_Subject_CodeField = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA1 {
      get {
        return this.score_ATA1Field;
      }
      set {
        this.score_ATA1Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA2 {
      get {
        return this.score_ATA2Field;
      }
      set {
        this.score_ATA2Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA3 {
      get {
        return this.score_ATA3Field;
      }
      set {
        this.score_ATA3Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA4 {
      get {
        return this.score_ATA4Field;
      }
      set {
        this.score_ATA4Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA5 {
      get {
        return this.score_ATA5Field;
      }
      set {
        this.score_ATA5Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA6 {
      get {
        return this.score_ATA6Field;
      }
      set {
        this.score_ATA6Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA7 {
      get {
        return this.score_ATA7Field;
      }
      set {
        this.score_ATA7Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA8 {
      get {
        return this.score_ATA8Field;
      }
      set {
        this.score_ATA8Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA9 {
      get {
        return this.score_ATA9Field;
      }
      set {
        this.score_ATA9Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA10 {
      get {
        return this.score_ATA10Field;
      }
      set {
        this.score_ATA10Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA11 {
      get {
        return this.score_ATA11Field;
      }
      set {
        this.score_ATA11Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA12 {
      get {
        return this.score_ATA12Field;
      }
      set {
        this.score_ATA12Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA13 {
      get {
        return this.score_ATA13Field;
      }
      set {
        this.score_ATA13Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA14 {
      get {
        return this.score_ATA14Field;
      }
      set {
        this.score_ATA14Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA15 {
      get {
        return this.score_ATA15Field;
      }
      set {
        this.score_ATA15Field = value;
      }
    }

    /// <remarks/>
    public string Score_ATA16 {
      get {
        return this.score_ATA16Field;
      }
      set {
        this.score_ATA16Field = value;
      }
    }

    /// <remarks/>
    public string Score_ATA17 {
      get {
        return this.score_ATA17Field;
      }
      set {
        this.score_ATA17Field = value;
      }
    }

    /// <remarks/>
    public string Score_ATA18 {
      get {
        return this.score_ATA18Field;
      }
      set {
        this.score_ATA18Field = value;
      }
    }

    /// <remarks/>
    public string Score_ATA19 {
      get {
        return this.score_ATA19Field;
      }
      set {
        this.score_ATA19Field = value;
      }
    }

    /// <remarks/>
    public string Score_ATA20 {
      get {
        return this.score_ATA20Field;
      }
      set {
        this.score_ATA20Field = value;
      }
    }

    /// <remarks/>
    public string Score_ATA21 {
        get {
            return this.score_ATA21Field;
        }
        set {
            this.score_ATA21Field = value;
        }
    }

    /// <remarks/>
    public string Score_ATA22 {
        get {
            return this.score_ATA22Field;
        }
        set {
            this.score_ATA22Field = value;
        }
    }

    /// <remarks/>
    public string Score_ATA23 {
        get {
            return this.score_ATA23Field;
        }
        set {
            this.score_ATA23Field = value;
        }
    }

    /// <remarks/>
    public string Score_ATA24 {
        get {
            return this.score_ATA24Field;
        }
        set {
            this.score_ATA24Field = value;
        }
    }

    /// <remarks/>
    public string Score_ATA25 {
        get {
            return this.score_ATA25Field;
        }
        set {
            this.score_ATA25Field = value;
        }
    }

    /// <remarks/>
    public string Score_ATA26 {
        get {
            return this.score_ATA26Field;
        }
        set {
            this.score_ATA26Field = value;
        }
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
  public class StudentS3SubjectVO {
    
    private string s3_Subject_CodeField;
    
    private string subject_Abbreviated_Name_ENGField;
    
    private string subject_Abbreviated_Name_CHIField;
    
    private string subject_Short_Name_ENGField;
    
    private string subject_Short_Name_CHIField;
    
    /// <remarks/>
    public string Subject_Code {
      get {
        return this.s3_Subject_CodeField;
      }
      set {
        this.s3_Subject_CodeField = value;
      }
    }
    
    /// <remarks/>
    public string Subject_Abbreviated_Name_ENG {
      get {
        return this.subject_Abbreviated_Name_ENGField;
      }
      set {
        this.subject_Abbreviated_Name_ENGField = value;
      }
    }
    
    /// <remarks/>
    public string Subject_Abbreviated_Name_CHI {
      get {
        return this.subject_Abbreviated_Name_CHIField;
      }
      set {
        this.subject_Abbreviated_Name_CHIField = value;
      }
    }
    
    /// <remarks/>
    public string Subject_Short_Name_ENG {
      get {
        return this.subject_Short_Name_ENGField;
      }
      set {
        this.subject_Short_Name_ENGField = value;
      }
    }
    
    /// <remarks/>
    public string Subject_Short_Name_CHI {
      get {
        return this.subject_Short_Name_CHIField;
      }
      set {
        this.subject_Short_Name_CHIField = value;
      }
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
  public class StudentS3ReturnResultVO {
    
    private StudentS3SubjectVO[] subject_ListField;
    
    private StudentS3ResultVO[] result_ListField;
    
    /// <remarks/>
    public StudentS3SubjectVO[] Subject_List {
      get {
        return this.subject_ListField;
      }
      set {
        this.subject_ListField = value;
      }
    }
    
    /// <remarks/>
    public StudentS3ResultVO[] Result_List {
      get {
        return this.result_ListField;
      }
      set {
        this.result_ListField = value;
      }
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
  public class StudentParticularVO {
    
    private string reg_NumberField;
    
    private string student_Name_ENGField;
    
    private string student_Name_CHIField;
    
    private string genderField;
    
    private string class_NameField;
    
    private string next_School_Year_Class_NameField;
    
    private int rank_ATA1Field;
    
    private int rank_ATA2Field;
    
    private int rank_ATA3Field;
    
    private int rank_ATA4Field;
    
    private int rank_ATA5Field;
    
    private int rank_ATA6Field;
    
    private int rank_ATA7Field;
    
    private int rank_ATA8Field;
    
    private int rank_ATA9Field;
    
    private int rank_ATA10Field;
    
    private int rank_ATA11Field;
    
    private int rank_ATA12Field;
    
    private int rank_ATA13Field;
    
    private int rank_ATA14Field;
    
    private int rank_ATA15Field;
    
    private int rank_ATA16Field;
    
    private int rank_ATA17Field;
    
    private int rank_ATA18Field;
    
    private int rank_ATA19Field;
    
    private int rank_ATA20Field;
    
    private int rank_ATA21Field;
    
    private int rank_ATA22Field;
    
    private int rank_ATA23Field;
    
    private int rank_ATA24Field;
    
    private int rank_ATA25Field;
    
    private int rank_ATA26Field;
    
    private string score_ATA1Field;
    
    private string score_ATA2Field;
    
    private string score_ATA3Field;
    
    private string score_ATA4Field;
    
    private string score_ATA5Field;
    
    private string score_ATA6Field;
    
    private string score_ATA7Field;
    
    private string score_ATA8Field;
    
    private string score_ATA9Field;
    
    private string score_ATA10Field;
    
    private string score_ATA11Field;
    
    private string score_ATA12Field;
    
    private string score_ATA13Field;
    
    private string score_ATA14Field;
    
    private string score_ATA15Field;
    
    private string score_ATA16Field;
    
    private string score_ATA17Field;
    
    private string score_ATA18Field;
    
    private string score_ATA19Field;
    
    private string score_ATA20Field;
    
    private string score_ATA21Field;
    
    private string score_ATA22Field;
    
    private string score_ATA23Field;
    
    private string score_ATA24Field;
    
    private string score_ATA25Field;
    
    private string score_ATA26Field;

    /// <remarks/>
    public string Reg_Number {
      get {
        return this.reg_NumberField;
      }
      set {
        this.reg_NumberField = value;
      }
    }
    
    /// <remarks/>
    public string Student_Name_ENG {
      get {
        return this.student_Name_ENGField;
      }
      set {
        this.student_Name_ENGField = value;
      }
    }
    
    /// <remarks/>
    public string Student_Name_CHI {
      get {
        return this.student_Name_CHIField;
      }
      set {
        this.student_Name_CHIField = value;
      }
    }
    
    /// <remarks/>
    public string Gender {
      get {
        return this.genderField;
      }
      set {
        this.genderField = value;
      }
    }
    
    /// <remarks/>
    public string Class_Name {
      get {
        return this.class_NameField;
      }
      set {
        this.class_NameField = value;
      }
    }
    
    /// <remarks/>
    public string Next_School_Year_Class_NameField {
      get {
        return this.next_School_Year_Class_NameField;
      }
      set {
        this.next_School_Year_Class_NameField = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA1 {
      get {
        return this.rank_ATA1Field;
      }
      set {
        this.rank_ATA1Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA2 {
      get {
        return this.rank_ATA2Field;
      }
      set {
        this.rank_ATA2Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA3 {
      get {
        return this.rank_ATA3Field;
      }
      set {
        this.rank_ATA3Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA4 {
      get {
        return this.rank_ATA4Field;
      }
      set {
        this.rank_ATA4Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA5 {
      get {
        return this.rank_ATA5Field;
      }
      set {
        this.rank_ATA5Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA6 {
      get {
        return this.rank_ATA6Field;
      }
      set {
        this.rank_ATA6Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA7 {
      get {
        return this.rank_ATA7Field;
      }
      set {
        this.rank_ATA7Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA8 {
      get {
        return this.rank_ATA8Field;
      }
      set {
        this.rank_ATA8Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA9 {
      get {
        return this.rank_ATA9Field;
      }
      set {
        this.rank_ATA9Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA10 {
      get {
        return this.rank_ATA10Field;
      }
      set {
        this.rank_ATA10Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA11 {
      get {
        return this.rank_ATA11Field;
      }
      set {
        this.rank_ATA11Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA12 {
      get {
        return this.rank_ATA12Field;
      }
      set {
        this.rank_ATA12Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA13 {
      get {
        return this.rank_ATA13Field;
      }
      set {
        this.rank_ATA13Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA14 {
      get {
        return this.rank_ATA14Field;
      }
      set {
        this.rank_ATA14Field = value;
      }
    }
    
    /// <remarks/>
    public int Rank_ATA15 {
      get {
        return this.rank_ATA15Field;
      }
      set {
        this.rank_ATA15Field = value;
      }
    }

    /// <remarks/>
    public int Rank_ATA16 {
      get {
        return this.rank_ATA16Field;
      }
      set {
        this.rank_ATA16Field = value;
      }
    }

    /// <remarks/>
    public int Rank_ATA17 {
      get {
        return this.rank_ATA17Field;
      }
      set {
        this.rank_ATA17Field = value;
      }
    }

    /// <remarks/>
    public int Rank_ATA18 {
      get {
        return this.rank_ATA18Field;
      }
      set {
        this.rank_ATA18Field = value;
      }
    }

    /// <remarks/>
    public int Rank_ATA19 {
      get {
        return this.rank_ATA19Field;
      }
      set {
        this.rank_ATA19Field = value;
      }
    }

    /// <remarks/>
    public int Rank_ATA20 {
      get {
        return this.rank_ATA20Field;
      }
      set {
        this.rank_ATA20Field = value;
      }
    }

    /// <remarks/>
    public int Rank_ATA21 {
        get {
            return this.rank_ATA21Field;
        }
        set {
            this.rank_ATA21Field = value;
        }
    }

    /// <remarks/>
    public int Rank_ATA22 {
        get {
            return this.rank_ATA22Field;
        }
        set {
            this.rank_ATA22Field = value;
        }
    }

    /// <remarks/>
    public int Rank_ATA23 {
        get {
            return this.rank_ATA23Field;
        }
        set {
            this.rank_ATA23Field = value;
        }
    }

    /// <remarks/>
    public int Rank_ATA24 {
        get {
            return this.rank_ATA24Field;
        }
        set {
            this.rank_ATA24Field = value;
        }
    }

    /// <remarks/>
    public int Rank_ATA25 {
        get {
            return this.rank_ATA25Field;
        }
        set {
            this.rank_ATA25Field = value;
        }
    }

    /// <remarks/>
    public int Rank_ATA26 {
        get {
            return this.rank_ATA26Field;
        }
        set {
            this.rank_ATA26Field = value;
        }
    }

    /// <remarks/>
    public string Score_ATA1 {
      get {
        return this.score_ATA1Field;
      }
      set {
        this.score_ATA1Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA2 {
      get {
        return this.score_ATA2Field;
      }
      set {
        this.score_ATA2Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA3 {
      get {
        return this.score_ATA3Field;
      }
      set {
        this.score_ATA3Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA4 {
      get {
        return this.score_ATA4Field;
      }
      set {
        this.score_ATA4Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA5 {
      get {
        return this.score_ATA5Field;
      }
      set {
        this.score_ATA5Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA6 {
      get {
        return this.score_ATA6Field;
      }
      set {
        this.score_ATA6Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA7 {
      get {
        return this.score_ATA7Field;
      }
      set {
        this.score_ATA7Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA8 {
      get {
        return this.score_ATA8Field;
      }
      set {
        this.score_ATA8Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA9 {
      get {
        return this.score_ATA9Field;
      }
      set {
        this.score_ATA9Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA10 {
      get {
        return this.score_ATA10Field;
      }
      set {
        this.score_ATA10Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA11 {
      get {
        return this.score_ATA11Field;
      }
      set {
        this.score_ATA11Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA12 {
      get {
        return this.score_ATA12Field;
      }
      set {
        this.score_ATA12Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA13 {
      get {
        return this.score_ATA13Field;
      }
      set {
        this.score_ATA13Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA14 {
      get {
        return this.score_ATA14Field;
      }
      set {
        this.score_ATA14Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA15 {
      get {
        return this.score_ATA15Field;
      }
      set {
        this.score_ATA15Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA16 {
      get {
        return this.score_ATA16Field;
      }
      set {
        this.score_ATA16Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA17 {
      get {
        return this.score_ATA17Field;
      }
      set {
        this.score_ATA17Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA18 {
      get {
        return this.score_ATA18Field;
      }
      set {
        this.score_ATA18Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA19 {
      get {
        return this.score_ATA19Field;
      }
      set {
        this.score_ATA19Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA20 {
      get {
        return this.score_ATA20Field;
      }
      set {
        this.score_ATA20Field = value;
      }
    }
    
    /// <remarks/>
    public string Score_ATA21 {
        get {
            return this.score_ATA21Field;
        }
        set {
            this.score_ATA21Field = value;
        }
    }

    /// <remarks/>
    public string Score_ATA22 {
        get {
            return this.score_ATA22Field;
        }
        set {
            this.score_ATA22Field = value;
        }
    }

    /// <remarks/>
    public string Score_ATA23 {
        get {
            return this.score_ATA23Field;
        }
        set {
            this.score_ATA23Field = value;
        }
    }

    /// <remarks/>
    public string Score_ATA24 {
        get {
            return this.score_ATA24Field;
        }
        set {
            this.score_ATA24Field = value;
        }
    }

    /// <remarks/>
    public string Score_ATA25 {
        get {
            return this.score_ATA25Field;
        }
        set {
            this.score_ATA25Field = value;
        }
    }

    /// <remarks/>
    public string Score_ATA26 {
        get {
            return this.score_ATA26Field;
        }
        set {
            this.score_ATA26Field = value;
        }
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
  public class TeacherInformationVO {
    
    private string teacher_CodeField;
    
    private string teacher_Name_ENGField;
    
    private string teacher_Name_CHIField;
    
    /// <remarks/>
    public string Teacher_Code {
      get {
        return this.teacher_CodeField;
      }
      set {
        this.teacher_CodeField = value;
      }
    }
    
    /// <remarks/>
    public string Teacher_Name_ENG {
      get {
        return this.teacher_Name_ENGField;
      }
      set {
        this.teacher_Name_ENGField = value;
      }
    }
    
    /// <remarks/>
    public string Teacher_Name_CHI {
      get {
        return this.teacher_Name_CHIField;
      }
      set {
        this.teacher_Name_CHIField = value;
      }
    }
  }

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
  public class StudentAllocationResultVO {
    
    private string student_NumberField;
    
    private string subject_Sub_Group_CodeField;
    
    private string subject_Group_CodeField;
    
    private string subject_CodeField;
    
    private int mOIField;
    
    private string school_YearField;
    
    private int school_LevelField;
    
    private int school_SessionField;
    
    private string class_LevelField;
    
    /// <remarks/>
    public string Student_Number {
      get {
        return this.student_NumberField;
      }
      set {
        this.student_NumberField = value;
      }
    }
    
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

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
  public delegate void RetrieveMasterTimetableCompletedEventHandler(object sender, RetrieveMasterTimetableCompletedEventArgs e);

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
  public delegate void RetrieveSchoolDefinedSubjectCompletedEventHandler(object sender, RetrieveSchoolDefinedSubjectCompletedEventArgs e);

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
  public delegate void RetrieveStudentParticularCompletedEventHandler(object sender, RetrieveStudentParticularCompletedEventArgs e);
}
