using System;
using System.Data;

namespace NORDENIX.MODEL.WebSAMS
{
	/// <summary>
	/// A timetable lesson entry.
	/// </summary>
	public class Timetable : Entity
	{
		/// <summary>
		///Fields for mapping use accessed from Timetable database 
		/// </summary>
		private TimetableFieldCollection fields;
		/// <summary>
		/// Instances are read-only: every value below is set once by a constructor and exposed only
		/// through a getter.
		/// </summary>
		private string dataSetName;
		private string summerWinterIndicator;
		private string subjectCode;
		private string subjectShortNameENG;
		private string subjectShortNameCHI;
		private string nordeNixSubjectGroupCode;
		private string subjectBlock;
		private string nordeNixCombinedScienceCode;
		private string className;
		private string dayNumber;
		private int dayOrder;
		private string timetableElementType;
		private int classLength;
		private int startHour;
		private int startMinute;
		private int endHour;
		private int endMinute;
		private int duration;
		private string roomCode;
		private string teacherShortName;
		private string isAlternateWeek;
		private int schoolYear;
		private string schoolLevel;
		private string schoolSession;
		private string classLevel;

		/// <summary>
		/// Initialize new instance of a Timetable
		/// </summary>
		/// <param name="dataSetName">The new timetable name</param>
		public Timetable(string dataSetName, string summerWinterIndicator, string subjectCode, string subjectShortNameENG, string subjectShortNameCHI, 
						string nordeNixSubjectGroupCode, string subjectBlock, string nordeNixCombinedScienceCode, string className, string dayNumber, int dayOrder, 
						string timetableElementType, int classLength, int startHour, int startMinute, int endHour, int endMinute, int duration, string roomCode,
						string teacherShortName, string isAlternateWeek, int schoolYear, string schoolLevel, string schoolSession, string classLevel)
		{
			// All instances share one field collection, so the indexer below compares fields by
			// reference against this same object.
			fields = TimetableFieldCollection.Singleton;
			this.dataSetName = dataSetName;
			this.summerWinterIndicator	=summerWinterIndicator;
			this.subjectCode = subjectCode;
			this.subjectShortNameENG = subjectShortNameENG;
			this.subjectShortNameCHI = subjectShortNameCHI;
			this.nordeNixSubjectGroupCode =	nordeNixSubjectGroupCode;
			this.subjectBlock = subjectBlock;
			this.nordeNixCombinedScienceCode = nordeNixCombinedScienceCode;
			this.className = className;
			this.dayNumber = dayNumber;
			this.dayOrder = dayOrder;
			this.timetableElementType = timetableElementType;
			this.classLength = classLength;
			this.startHour = startHour;
			this.startMinute = startMinute;
			this.endHour = endHour;
			this.endMinute = endMinute;
			this.duration = duration;
			this.roomCode = roomCode;
			this.teacherShortName = teacherShortName;
			this.isAlternateWeek = isAlternateWeek;
			this.schoolYear = schoolYear;
			this.schoolLevel = schoolLevel;
			this.schoolSession = schoolSession;
			this.classLevel = classLevel;
		}

		/// <summary>
		/// Builds a lesson from a row read through the shared field collection.
		/// </summary>
		public Timetable(DataRow dataRow)
		{
			fields = TimetableFieldCollection.Singleton;
			// String columns use "as string", so a DBNull or non-string value becomes null instead
			// of throwing.
			dataSetName = fields.DataSetName.GetData(dataRow) as string;
			summerWinterIndicator = fields.SummerWinterIndicator.GetData(dataRow) as string;
			subjectCode	= fields.SubjectCode.GetData(dataRow) as string;
			subjectShortNameENG	= fields.SubjectShortNameENG.GetData(dataRow) as string;
			subjectShortNameCHI	= fields.SubjectShortNameCHI.GetData(dataRow) as string;
			nordeNixSubjectGroupCode	= fields.NORDENIXSubjectGroupCode.GetData(dataRow) as string;
			subjectBlock = fields.SubjectBlock.GetData(dataRow) as string;
			nordeNixCombinedScienceCode	= fields.NORDENIXCombinedScienceCode.GetData(dataRow) as string;
			className = fields.ClassName.GetData(dataRow) as string;
			dayNumber = fields.DayNumber.GetData(dataRow) as string;
			// A direct unboxing cast: it throws if the column is DBNull or holds any type other
			// than a boxed int.
			dayOrder = (int)fields.DayOrder.GetData(dataRow);
			timetableElementType = fields.TimetableElementType.GetData(dataRow) as string;
			classLength = (int)fields.ClassLength.GetData(dataRow);
			startHour = (int)fields.StartHour.GetData(dataRow);
			startMinute = (int)fields.StartMinute.GetData(dataRow);
			endHour = (int)fields.EndHour.GetData(dataRow); 
			endMinute = (int)fields.EndMinute.GetData(dataRow); 
			duration  = (int)fields.Duration.GetData(dataRow); 
			roomCode  = fields.RoomCode.GetData(dataRow) as string; 
			teacherShortName	= fields.TeacherShortName.GetData(dataRow) as string; 
			isAlternateWeek = fields.IsAlternateWeek.GetData(dataRow) as string; 
			// School year goes through Convert.ToInt32 instead of a cast, so any numeric or
			// numeric-string column type is accepted; DBNull still throws.
			schoolYear = Convert.ToInt32(fields.SchoolYear.GetData(dataRow)); 
			schoolLevel = fields.SchoolLevel.GetData(dataRow) as string; 
			schoolSession = fields.SchoolSession.GetData(dataRow) as string; 
			classLevel = fields.ClassLevel.GetData(dataRow) as string; 
		}

		/// <summary>
		/// Get the collection of fields.
		/// </summary>
		public override FieldCollection Fields
		{
			get
			{
				return TimetableFields;
			}
		}

		/// <summary>
		/// Get the collection of Timetable fields.
		/// </summary>
		public TimetableFieldCollection TimetableFields
		{
			get
			{
				return fields;
			}
		}

		/// <summary>
		/// Get the value for a field.
		/// </summary>
		public override object this[Field field]
		{
			get
			{
				// Looks the field up by reference equality against the shared collection, so only
				// Field objects taken from TimetableFieldCollection.Singleton match.
				if (field==fields.DataSetName)
				{
					return DataSetName;
				}
				else if (field == fields.SummerWinterIndicator)
				{
					return SummerWinterIndicator;
				}
				else if (field == fields.SubjectCode)
				{
					return SubjectCode;
				}
				else if (field == fields.SubjectShortNameENG)
				{
					return SubjectShortNameENG;
				}
				else if (field == fields.SubjectShortNameCHI)
				{
					return SubjectShortNameCHI;
				}
				else if (field == fields.NORDENIXSubjectGroupCode)
				{
					return NORDENIXSubjectGroupCode;
				}
				else if (field == fields.SubjectBlock)
				{
					return SubjectBlock;
				}
				else if (field == fields.NORDENIXCombinedScienceCode)
				{
					return NORDENIXCombinedScienceCode;
				}
				else if (field == fields.ClassName)
				{
					return ClassName;
				}
				else if (field == fields.DayNumber)
				{
					return DayNumber;
				}
				else if (field == fields.DayOrder)
				{
					return DayOrder;
				}
				else if (field == fields.TimetableElementType)
				{
					return TimetableElementType;
				}
				else if (field == fields.ClassLength)
				{
					return ClassLength;
				}
				else if (field == fields.StartHour)
				{
					return StartHour;
				}
				else if (field == fields.StartMinute)
				{
					return StartMinute;
				}
				else if (field == fields.EndHour)
				{
					return EndHour;
				}
				else if (field == fields.EndMinute)
				{
					return EndMinute;
				}
				else if (field == fields.Duration)
				{
					return Duration;
				}
				else if (field == fields.RoomCode)
				{
					return RoomCode;
				}
				else if (field == fields.TeacherShortName)
				{
					return TeacherShortName;
				}
				else if (field == fields.IsAlternateWeek)
				{
					return IsAlternateWeek;
				}
				else if (field == fields.SchoolYear)
				{
					return SchoolYear;
				}
				else if (field == fields.SchoolLevel)
				{
					return SchoolLevel;
				}
				else if (field == fields.SchoolSession)
				{
					return SchoolSession;
				}
				else if (field == fields.ClassLevel)
				{
					return ClassLevel;
				}
				else 
				{
					// Any field that is not one of this collection's fields gives null and no
					// exception.
					return null;
				}
			}
		}
		#region *** data descriptions **
		/// <summary>
		/// Get the data set name of the Timetable.
		/// </summary>
		public string DataSetName
		{
			get
			{
				return dataSetName;
			}
		}

		/// <summary>
		/// Get the summer/winter indicator.
		/// </summary>
		public string SummerWinterIndicator
		{
			get
			{
				return summerWinterIndicator;
			}
		}

		/// <summary>
		/// Get the subject code.
		/// </summary>
		public string SubjectCode
		{
			get
			{
				return subjectCode;
			}
		}

		/// <summary>
		/// Get the English short name of the subject.
		/// </summary>
		public string SubjectShortNameENG
		{
			get
			{
				return subjectShortNameENG;
			}
		}
		/// <summary>
		/// Get the Chinese short name of the subject.
		/// </summary>
		public string SubjectShortNameCHI
		{
			get
			{
				return subjectShortNameCHI;
			}
		}
		/// <summary>
		/// Get the subject group code.
		/// </summary>
		public string NORDENIXSubjectGroupCode
		{
			get
			{
				return nordeNixSubjectGroupCode;
			}
		}
		/// <summary>
		/// Get the subject block.
		/// </summary>
		public string SubjectBlock
		{
			get
			{
				return subjectBlock;
			}
		}

		/// <summary>
		/// Get the combined science code.
		/// </summary>
		public string NORDENIXCombinedScienceCode
		{
			get
			{
				return nordeNixCombinedScienceCode;
			}
		}
		/// <summary>
		/// Get the class name.
		/// </summary>
		public string ClassName
		{
			get
			{
				return className;
			}
		}
		/// <summary>
		/// Get the day number.
		/// </summary>
		public string DayNumber
		{
			get
			{
				return dayNumber;
			}
		}
		/// <summary>
		/// Get the day order.
		/// </summary>
		public int DayOrder
		{
			get
			{
				return dayOrder;
			}
		}
		/// <summary>
		/// Get the timetable element type.
		/// </summary>
		public string TimetableElementType
		{
			get
			{
				return timetableElementType;
			}
		}
		/// <summary>
		/// Get the class length.
		/// </summary>
		public int ClassLength
		{
			get
			{
				return classLength;
			}
		}
		/// <summary>
		/// Get the start hour.
		/// </summary>
		public int StartHour
		{
			get
			{
				return startHour;
			}
		}
		/// <summary>
		/// Get the start minute.
		/// </summary>
		public int StartMinute
		{
			get
			{
				return startMinute;
			}
		}
		/// <summary>
		/// Get the end hour.
		/// </summary>
		public int EndHour
		{
			get
			{
				return endHour;
			}
		}
		/// <summary>
		/// Get the end minute.
		/// </summary>
		public int EndMinute
		{
			get
			{
				return endMinute;
			}
		}
		/// <summary>
		/// Get the duration.
		/// </summary>
		public int Duration
		{
			get
			{
				return duration;
			}
		}
		/// <summary>
		/// Get the room code.
		/// </summary>
		public string RoomCode
		{
			get
			{
				return roomCode;
			}
		}
		/// <summary>
		/// Get the teacher short name.
		/// </summary>
		public string TeacherShortName
		{
			get
			{
				return teacherShortName;
			}
		}
		/// <summary>
		/// Get the alternate week indicator.
		/// </summary>
		public string IsAlternateWeek
		{
			get
			{
				return isAlternateWeek;
			}
		}
		/// <summary>
		/// Get the school year.
		/// </summary>
		public int SchoolYear
		{
			get
			{
				return schoolYear;
			}
		}
		/// <summary>
		/// Get the school level.
		/// </summary>
		public string SchoolLevel
		{
			get
			{
				return schoolLevel;
			}
		}
		/// <summary>
		/// Get the school session.
		/// </summary>
		public string SchoolSession
		{
			get
			{
				return schoolSession;
			}
		}
		/// <summary>
		/// Get the class level.
		/// </summary>
		public string ClassLevel
		{
			get
			{
				return classLevel;
			}
		}
		#endregion	*** data descriptions **
	}
}
