/*
 * Names two wizard pages: Program is 0 and Lesson is 1.
 */
namespace Solridex.InScribe.Windows.Training {

    public enum TrainingWizardPage {
          Program
        , Lesson
    }
}
