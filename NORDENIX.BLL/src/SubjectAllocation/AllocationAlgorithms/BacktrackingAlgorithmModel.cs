/*
 * Searches for an alternative class allocation for one student by handing the problem to a native
 * backtracking solver. PrepareSolver writes the student's settings, eligible choices, candidate
 * classes with their free seats, and class conflicts as CSV files into a fresh temporary folder,
 * then creates the solver over that folder. HasNextSolution asks for one solution and reads it
 * back from allocation.csv, and FreeSolverMemory releases the solver and deletes the folder. These
 * calls must come in that order, and the fields futureAllocation, groupReallocation and dataFolder
 * carry state between them and are reset by each PrepareSolver. GenerateBetterAllocation and
 * GenerateAnotherAllocation wrap this cycle and, when a solution fits, replace the affected
 * students' allocations.
 */
using NORDENIX.DAL;
using NORDENIX.MODEL;
using NORDENIX.RESOURCE;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    /// <summary>
    /// The three native entry points work on one solver held inside the DLL: create it over a data
    /// folder, ask it for solutions, then delete it.
    /// </summary>
    public class BacktrackingAlgorithmModel
    {
        // DLL functions
        [DllImport("NORDENIX.SolverDll.dll", EntryPoint = "CreateBacktrackingSolver")]
        static extern void CreateBacktrackingSolver(string folder);

        /// <summary>
        /// HasNextSolution treats a return of 0 as no solution; for any other value it looks for
        /// allocation.csv in the data folder.
        /// </summary>
        [DllImport("NORDENIX.SolverDll.dll", EntryPoint = "GenNextBacktrackingSolution")]
        static extern int GenNextBacktrackingSolution();

        /// <summary>
        /// FreeSolverMemory calls this even when PrepareSolver created no solver, and it ignores
        /// any exception thrown here.
        /// </summary>
        [DllImport("NORDENIX.SolverDll.dll", EntryPoint = "DeleteBacktrackingSolver")]
        static extern void DeleteBacktrackingSolver();


        // Global variables
        StudentCollection studentCollection;
        public StudentCollection StudentCollection { get => studentCollection; set => studentCollection = value; }

        SubjectCollection subjectCollection;
        public SubjectCollection SubjectCollection { get => subjectCollection; set => subjectCollection = value; }

        BlockCollection blockCollection;
        public BlockCollection BlockCollection { get => blockCollection; set => blockCollection = value; }

        string dataFolder;
        /// <summary>
        /// Solver output keyed by student, holding each chosen (Choice, Class) pair. PrepareSolver
        /// clears it, so it is only meaningful between a HasNextSolution call and the next
        /// PrepareSolver.
        /// </summary>
        Dictionary<Student, List<(Choice, Class)>> futureAllocation;  // used in HasNextSolution
        /// <summary>
        /// (source class, target class) pairs read from the solver's fourth column, each meaning
        /// that a student of the source class would have to move to the target class; PrepareSolver
        /// also clears this list.
        /// </summary>
        List<(Class, Class)> groupReallocation; // used in HasNextSolution

        // Constructor
        public BacktrackingAlgorithmModel()
        {
            futureAllocation = new Dictionary<Student, List<(Choice, Class)>>();
            groupReallocation = new List<(Class, Class)>();
        }


        /// <summary>
        /// Model 1 search, in which the solver may propose moving other students out of classes.
        /// Returns true only when the new allocation, together with any moves it needs, has been
        /// applied; on false, no allocation is changed.
        /// </summary>
        public bool GenerateBetterAllocation(Student student)
        {
            // Students with one unit or fewer, or not on the allocation list, are left untouched.
            if (student.NumberOfUnit <= 1) return false;
            if (!student.OnAllocationList) return false;

            // Snapshot of the student's present (Choice, Class) pairs. It is later passed as
            // excludedAllocation, so the move searches count these seats as being freed.
            Dictionary<Student, List<(Choice, Class)>> currentAllocation = new Dictionary<Student, List<(Choice, Class)>>();
            currentAllocation[student] = new List<(Choice, Class)>();

            foreach (Allocation allocation in student.Allocations)
            {
                currentAllocation[student].Add((allocation.Choice, allocation.Class));
            }

            bool hasSolution = false;
            if (PrepareSolver(student, 1))
            {
                hasSolution = HasNextSolution(student, futureAllocation);
            }
            // The solver and its folder are released whether or not a solution was found; the
            // parsed result stays in futureAllocation.
            FreeSolverMemory();

            if (!hasSolution)
                return false;

            // the solution should be consistent
            // if form a group and move all, then the solution is consistent
            // if move only some, then the solution is consistent if we can handle the groupReallocation 
            bool hasSolution2 = true;
            // Every pair in groupReallocation needs some student of the source class who can be
            // placed in the target class. The pairs are handled one at a time, and a single
            // failure rejects the whole change.
            if (groupReallocation.Count > 0)
            {
                // doBoth starts with the student's new allocation. Passed as expectedAllocation,
                // it makes each move search treat those seats as taken, and it also collects the
                // results for the moved students.
                Dictionary<Student, List<(Choice, Class)>> doBoth = new Dictionary<Student, List<(Choice, Class)>>();
                // This holds the list object itself, so it survives the futureAllocation.Clear
                // performed by the next PrepareSolver.
                doBoth[student] = futureAllocation[student];

                bool ok = true;
                // Iterates over a copy because each PrepareSolver call below clears
                // groupReallocation.
                foreach ((Class rClass, Class toClass) in new List<(Class, Class)>(groupReallocation))
                {
                    bool hasSolution2_ = false;
                    // Tries the students of the source class in turn under model 2, with the
                    // target class preassigned and the original student's old seats counted as
                    // free. The first student who yields a solution is accepted.
                    foreach (Student ss in rClass.AllocatedStudents)
                    {
                        // A candidate who is not on the allocation list aborts the whole attempt,
                        // returning false before any allocation has changed.
                        if (!ss.OnAllocationList) return false;
                        if (PrepareSolver(ss, currentAllocation, 2, toClass, doBoth))
                        {
                            hasSolution2_ = HasNextSolution(ss, doBoth);
                            FreeSolverMemory();
                        }
                        else
                            FreeSolverMemory();

                        if (hasSolution2_) break;
                    }

                    if (!hasSolution2_)
                    {
                        ok = false;
                        break;
                    }
                }

                // The inner PrepareSolver calls have already emptied futureAllocation, so every
                // student in doBoth, including the original one, is copied into it here.
                if (ok)
                {
                    foreach (Student ss in doBoth.Keys)
                    {
                        if (!futureAllocation.ContainsKey(ss))
                            futureAllocation[ss] = doBoth[ss];
                    }
                }
                else
                    hasSolution2 = false;
            }

            // Every listed student loses all allocations before any new one is added; then each
            // receives its solver pairs, one class per choice.
            if (hasSolution2)
            {
                foreach (Student ss in futureAllocation.Keys)
                {
                    ss.RemoveAllocations();
                }
                foreach (Student ss in futureAllocation.Keys)
                {
                    foreach ((Choice choice, Class classGiven) in futureAllocation[ss])
                    {
                        ss.Allocate(choice, new List<Class> { classGiven });
                    }
                }
            }

            return hasSolution2;
        }

        /// <summary>
        /// Model 3 search for a different allocation of the same student. numAllocation gives the
        /// number of students per class, and the result is applied only when it changes at least
        /// one class count.
        /// </summary>
        public bool GenerateAnotherAllocation(Student student, Dictionary<Class, int> numAllocation)
        {
            if (student.NumberOfUnit <= 1) return false;
            if (!student.OnAllocationList) return false;

            Dictionary<Student, List<(Choice, Class)>> currentAllocation = new Dictionary<Student, List<(Choice, Class)>>();

            currentAllocation[student] = new List<(Choice, Class)>();

            foreach (Allocation allocation in student.Allocations)
            {
                currentAllocation[student].Add((allocation.Choice, allocation.Class));
            }

            bool hasSolution = false;
            if (PrepareSolver(student, 3))
            {
                hasSolution = HasNextSolution(student, futureAllocation);
            }
            FreeSolverMemory();

            if (!hasSolution)
                return false;

            bool valid = true;
            // This copies the counts, so the caller's dictionary is not changed. Old classes are
            // subtracted and new ones added: with {A:5, B:3}, moving from A to B gives {A:4, B:4},
            // which differs and is valid; a solution using the same classes gives back {A:5, B:3}
            // and is rejected.
            Dictionary<Class, int> realAlloc = new Dictionary<Class, int>(numAllocation);
            foreach (Student s in currentAllocation.Keys)
            {
                foreach ((Choice choice, Class aClass) in currentAllocation[s])
                {
                    int val = realAlloc.GetValueOrDefault(aClass, 0);
                    realAlloc[aClass] = val - 1;
                }
            }

            foreach (Student s in futureAllocation.Keys)
            {
                foreach ((Choice choice, Class aClass) in futureAllocation[s])
                {
                    int val = realAlloc.GetValueOrDefault(aClass, 0);
                    realAlloc[aClass] = val + 1;
                }
            }

            // ok becomes true at the first class whose count differs; a class missing from a
            // dictionary counts as 0.
            bool ok = false;
            foreach (Class c in realAlloc.Keys)
            {
                if (realAlloc.GetValueOrDefault(c, 0) != numAllocation.GetValueOrDefault(c, 0))
                {
                    ok = true;
                    break;
                }

            }
            if (!ok) valid = false;

            // Applied the same way as in GenerateBetterAllocation: remove everything first, then
            // allocate each pair.
            if (valid)
            {
                foreach (Student ss in futureAllocation.Keys)
                {
                    ss.RemoveAllocations();
                }
                foreach (Student ss in futureAllocation.Keys)
                {
                    foreach ((Choice choice, Class classGiven) in futureAllocation[ss])
                    {
                        ss.Allocate(choice, new List<Class> { classGiven });
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Single-student form with nothing excluded, no target class and nothing expected.
        /// </summary>
        public bool PrepareSolver(Student student, int model_id)
        {
            return PrepareSolver(
                student, 
                new Dictionary<Student, List<(Choice, Class)>>(), 
                model_id, 
                null, 
                new Dictionary<Student, List<(Choice, Class)>>());
        }

        // Methods
        public bool PrepareSolver(Student student, 
            Dictionary<Student, List<(Choice, Class)>> excludedAllocation,
            int model_id,
            Class? toClass,
            Dictionary<Student, List<(Choice, Class)>> expectedAllocation
            )
        {
            // Results of any earlier search are dropped here, which is why callers that iterate
            // groupReallocation take a copy first.
            futureAllocation.Clear();
            groupReallocation.Clear();

            // create a directory to store data files
            dataFolder = CreateUniqueTempDirectory();

            // get the current allocations of each subject waiting for change
            Dictionary<Class, int> currentAllocations_ = new Dictionary<Class, int>();
            // Per-class seat adjustment that is later added to free seats: +1 for each class the
            // student holds and each excluded allocation, and -1 for each expected allocation. For
            // example, a full class of capacity 30 that holds this student gets vacancy 30 - 30 +
            // 1 = 1.
            foreach (Allocation alloc in student.Allocations)
            {
                currentAllocations_[alloc.Class] = 1;
            }

            foreach(List<(Choice, Class)> allocList in excludedAllocation.Values)
            {
                foreach(var (choice, aClass) in allocList)
                {
                    if (!currentAllocations_.ContainsKey(aClass))
                        currentAllocations_[aClass] = 0;

                    currentAllocations_[aClass] += 1;
                }
            }

            foreach (List<(Choice, Class)> allocList in expectedAllocation.Values)
            {
                foreach (var (choice, aClass) in allocList)
                {
                    if (!currentAllocations_.ContainsKey(aClass))
                        currentAllocations_[aClass] = 0;

                    currentAllocations_[aClass] -= 1;
                }
            }

            Priority max_priority = Priority.MinValue;
            // Priorities are encoded as Value * 10 + SubValue, with a null SubValue counting as 0,
            // so priority 3 with sub-value 2 becomes 32. The sorted codes of the present
            // allocations are written as the best field.
            SortedSet<int> student_choices_sort = new SortedSet<int>();
            // Find the maximum priority of the choice (e.g. MaxValue for the last allocated), the lower the higher priority
            // Believe the max_priority the choice are who easy to be conflicted
            foreach (Allocation alloc in student.Allocations)
            {
                // An allocation without a choice raises the cap to
                // Priority(SubjectCollection.Count() + 1), and a larger cap is never lowered. The
                // same cap is set below when the student holds fewer allocations than units.
                if (alloc.Choice == null)
                {
                    max_priority = new Priority(SubjectCollection.Count() + 1);
                }
                else
                {
                    student_choices_sort.Add(alloc.Choice.Priority.Value * 10 + (alloc.Choice.Priority.SubValue ?? 0));
                    if (alloc.Choice.Priority > max_priority)
                    {
                        max_priority = alloc.Choice.Priority;
                    }
                }
            }
            if (student.Allocations.Count < student.NumberOfUnit)
            {
                max_priority = new Priority(SubjectCollection.Count() + 1);
            }

            // write to config.csv
            // including parameters    
            using (StreamWriter streamw = new StreamWriter(Path.Combine(dataFolder, "config.csv")))
            {
                // InvariantCulture keeps numbers free of locale formatting, and the header row is
                // written by hand as the first record.
                CsvHelper.CsvWriter csvw = new CsvHelper.CsvWriter(streamw, System.Globalization.CultureInfo.InvariantCulture, false);
                csvw.WriteField("name");
                csvw.WriteField("value");
                csvw.NextRecord();

                csvw.WriteField("model_id");
                csvw.WriteField(model_id);
                csvw.NextRecord();

                csvw.WriteField("max_elective_subject");
                csvw.WriteField(student.NumberOfUnit);
                csvw.NextRecord();

                // min_elective_subject is the number of allocations the student already holds,
                // while max_elective_subject is the unit count.
                csvw.WriteField("min_elective_subject");
                csvw.WriteField(student.Allocations.Count);
                csvw.NextRecord();

                // The compulsory line lists every compulsory block code joined with '|'. It is
                // written only if the student already has a class in at least one compulsory
                // block.
                bool ok = false;
                List<string> compulsory_block = new List<string>();
                foreach(Block block in BlockCollection.CompulsoryBlocks)
                {
                    compulsory_block.Add(block.Code);
                    if (student.IsBlockAllocated(block)) ok = true;
                }
                if (ok)
                {
                    csvw.WriteField("compulsory");
                    csvw.WriteField(String.Join("|", compulsory_block));
                    csvw.NextRecord();
                }

                csvw.WriteField("best");
                csvw.WriteField(string.Join("|", student_choices_sort.ToArray()));
                csvw.NextRecord();

                // preassignment
                List<string> assigned_subject = new List<string>();
                // toClass is non-null only in the model 2 calls from GenerateBetterAllocation.
                // Pinned allocations are always preassigned as well.
                if (toClass != null)
                {
                    assigned_subject.Add(toClass.Code);
                }
                foreach (Allocation alloc in student.Allocations)
                {
                    if (alloc.isPinned) assigned_subject.Add(alloc.Class.Code);
                }

                csvw.WriteField("preassignment");
                csvw.WriteField(String.Join("|", assigned_subject.ToArray()));
                csvw.NextRecord();
            }

            // check options and related subjects based on first allocation 
            HashSet<Subject> concerned_subjects = new HashSet<Subject>();
            using (StreamWriter streamw = new StreamWriter(Path.Combine(dataFolder, "option.csv")))
            {
                CsvHelper.CsvWriter csvw = new CsvHelper.CsvWriter(streamw, System.Globalization.CultureInfo.InvariantCulture, false);
                csvw.WriteField("order");
                csvw.WriteField("option");
                csvw.WriteField("subjects");
                csvw.NextRecord();

                // Choices above max_priority are skipped, and only the subjects of the written
                // choices become candidates. Each choice is identified by its GetHashCode value,
                // which HasNextSolution uses to map solver rows back, so both places must use the
                // same key.
                foreach (Choice choice in student.Choices)
                {
                    if (choice.Priority > max_priority)
                    {
                        continue;
                    }

                    concerned_subjects.UnionWith(choice.Subjects);
                    csvw.WriteField(choice.Priority.Value * 10 + (choice.Priority.SubValue ?? 0));
                    csvw.WriteField(choice.GetHashCode());
                    csvw.WriteField(string.Join("|", choice.Subjects));
                    csvw.NextRecord();
                }
            }

            // check all classes belong to any of these subjects
            HashSet<Class> concerned_classes = new HashSet<Class>();
            using (StreamWriter streamw = new StreamWriter(Path.Combine(dataFolder, "subject_group.csv")))
            {
                CsvHelper.CsvWriter csvw = new CsvHelper.CsvWriter(streamw, System.Globalization.CultureInfo.InvariantCulture, false);
                csvw.WriteField("subject_group");
                csvw.WriteField("block");
                csvw.WriteField("subject");
                csvw.WriteField("vacancy");
                csvw.WriteField("allow_move");
                csvw.WriteField("cur_allocated");
                csvw.NextRecord();

                // Each candidate class gets one row; with RestrictToCompulsory set, only classes
                // in compulsory blocks are included.
                foreach (Subject subj in concerned_subjects) 
                {
                    List<Class> include_classes = new List<Class>();
                    foreach (Class subjClass in subj.Classes)
                    {
                        if (student.RestrictToCompulsory && !subjClass.Block.IsCompulsory)
                            continue;
                        include_classes.Add(subjClass);
                    }

                    concerned_classes.UnionWith(include_classes);

                    foreach (Class subjClass in include_classes)
                    {
                        int badValue = currentAllocations_.ContainsKey(subjClass) ? currentAllocations_[subjClass] : 0;
                        csvw.WriteField(subjClass.Code);
                        csvw.WriteField(subjClass.Block.ToString());
                        csvw.WriteField(subj.ToString());
                        csvw.WriteField(subjClass.Capacity - subjClass.Allocations.Count + badValue);
                        // Only model 1 lets others be moved: allow_move is 1 when the subject has
                        // more than one class in total, counted before the compulsory filter.
                        // Models 2 and 3 write 0.
                        if (model_id == 1)
                        {
                            csvw.WriteField(subj.Classes.Count > 1 ? 1 : 0);
                        }
                        else
                        {
                            csvw.WriteField(0);
                        }
                        // cur_allocated marks the classes the student is in now.
                        csvw.WriteField(student.IsClassAllocated(subjClass) ? 1 : 0);
                        csvw.NextRecord();
                    }
                }
            }

            // check for conflict only between the concerned classes
            using (StreamWriter streamw = new StreamWriter(Path.Combine(dataFolder, "conflict.csv")))
            {
                CsvHelper.CsvWriter csvw = new CsvHelper.CsvWriter(streamw, System.Globalization.CultureInfo.InvariantCulture, false);
                csvw.WriteField("subject_group_1");
                csvw.WriteField("subject_group_2");
                csvw.NextRecord();
                // Both orderings of every class pair are visited, but CompareTo < 0 keeps only
                // one, so each conflicting pair is written once.
                foreach(Class class1 in concerned_classes)
                {
                    foreach(Class class2 in concerned_classes)
                    {
                        if (class1.CompareTo(class2) < 0 && class1.Subject.IsConflictedWith(class2.Subject))
                        {
                            csvw.WriteField(class1.Code);
                            csvw.WriteField(class2.Code);
                            csvw.NextRecord();  
                        }
                    }
                }
            }

            // The solver is created only when at least one choice passed the filter. On false no
            // solver exists, but the folder has been written and must still be removed with
            // FreeSolverMemory.
            if (concerned_subjects.Count > 0)
            {
                CreateBacktrackingSolver(dataFolder) ;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requires a successful PrepareSolver. It stores the solution under the student in the
        /// given dictionary, replacing any list already there, and adds pairs that have a target
        /// class to groupReallocation. Returns false when the solver reports no solution or writes
        /// no file.
        /// </summary>
        public bool HasNextSolution(
            Student student, 
            Dictionary<Student, List<(Choice, Class)>> currentAllocation)
        {
            // read data from the allocation.csv file
            string allocFile = dataFolder + "\\" + "allocation.csv";

            // delete the state file if any
            File.Delete(allocFile);

            // 0 means no solution. The earlier delete ensures that the existence check below can
            // only find output from this call.
            if (0 == GenNextBacktrackingSolution())
                return false;

            // the solution file is there or not?
            if (!File.Exists(allocFile)) return false;

            // Set only once a solution file exists, so a failed call leaves the dictionary as it
            // was.
            currentAllocation[student] = new List<(Choice, Class)>();

            // get the current allocations to be return
            string[] lines = File.ReadAllLines(allocFile);
            // Starts at 1 to skip the header row. The columns are choice hash, subject code, class
            // code and an optional target class code, split on plain commas.
            for (int i = 1; i < lines.Length; i++)
            {
                string[] row = lines[i].Split(',');
                string sChoice = row[0];
                string sSubject = row[1];
                string sClass = row[2];
                string sReAllocated = row[3];

                // choice stays null if no choice's hash matches, and c stays null if the subject
                // has no class with that code.
                Choice choice = null;
                foreach (Choice ch in student.Choices)
                {
                    int choiceHash = ch.GetHashCode();
                    if (choiceHash.ToString() == sChoice)
                    {
                        choice = ch;
                        break;
                    }
                }

                Class c = null;
                foreach(Class c_ in SubjectCollection[sSubject].Classes)
                {
                    if (c_.Code == sClass)
                    {
                        c = c_;
                        break;
                    }
                }

                currentAllocation[student].Add((choice, c));

                // add to groupReallocation
                if (sReAllocated != "")
                {
                    // A non-empty fourth column means a student of class c would have to move to
                    // this target class; GenerateBetterAllocation acts on these pairs.
                    Class toC = null;
                    foreach (Class c_ in SubjectCollection[sSubject].Classes)
                    {
                        if (c_.Code == sReAllocated)
                        {
                            toC = c_;
                            break;
                        }
                    }

                    groupReallocation.Add((c, toC));
                }
            }

            return true;
        }

        /// <summary>
        /// Called after every PrepareSolver, whether or not it succeeded. Errors from deleting the
        /// native solver are ignored, and then the temporary folder is deleted recursively together
        /// with its CSV files.
        /// </summary>
        public void FreeSolverMemory()
        {
            try
            {
                DeleteBacktrackingSolver();
            }
            catch (Exception)
            {
            }
            System.IO.Directory.Delete(dataFolder, true);
        }

        private string CreateUniqueTempDirectory()
        {
            // A GUID-named folder under the system temp path, so each search gets its own set of
            // files.
            string tempFolder = Path.GetFullPath(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            Directory.CreateDirectory(tempFolder);
            return tempFolder;
        }
    }
}
