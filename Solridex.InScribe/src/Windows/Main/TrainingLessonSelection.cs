using System;
using System.Collections.Generic;
using System.Linq;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.ViewModels;
using Lesson = Solridex.InScribe.TrainingProxy.Entities.Lesson;
using Program = Solridex.InScribe.TrainingProxy.Entities.Program;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Which loaded jobs the lessons chosen in the training wizard are.
    /// </summary>
    public static class TrainingLessonSelection
    {
        /// <summary>
        /// The program's lessons the user ticked (a lesson is known by its number, else by its
        /// name), in the program's order.
        /// </summary>
        public static List<Lesson> GetSelectedLessons(Program program, IEnumerable<TrainingLessonViewModel> selectedLessons)
        {
            var chosen = selectedLessons.ToList();
            return (program.Lessons ?? new List<Lesson>())
                .Where(lesson => chosen.Any(i => i.Number.HasValue && lesson.Number.HasValue
                    ? i.Number == lesson.Number
                    : string.Equals(i.LessonName, lesson.Name, StringComparison.Ordinal)))
                .ToList();
        }

        /// <summary>
        /// The loaded jobs of the program that hold one of the lessons, in the lessons' order.
        /// </summary>
        public static List<Job> GetLessonJobs(Program program, IEnumerable<Lesson> lessons, IEnumerable<Job> loadedJobs)
        {
            var jobs = loadedJobs.Where(i => i.TrainingProgram == program.Id).ToList();
            return lessons
                .Where(lesson => lesson.Id != null)
                .SelectMany(lesson => jobs.Where(i => i.TrainingLesson == lesson.Id))
                .ToList();
        }
    }
}
