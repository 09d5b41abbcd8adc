namespace Solridex.InScribe.Subsystems.Job
{
   using System;

   /// <summary>
   /// The workflow overrides a job carries to the service in Job.WorkflowOverride: the pool's
   /// default workflow, one of the client's QA levels, straight to the client, or to outsourced QA.
   /// </summary>
   public static class QALevelStatusUri
   {
      static readonly Uri baseUri = new Uri("http://atom.solridex.com/QALevelStatus/");

      public static readonly Uri Default = new Uri(baseUri, "Default");
      public static readonly Uri Client = new Uri(baseUri, "Client");
      public static readonly Uri OutsourceQA = new Uri(baseUri, "OutsourceQA");

      /// <summary>
      /// Level n of the client relationship's StatusLevels, the scale of the user's QALevel too.
      /// </summary>
      public static Uri Level(int level)
      {
         return new Uri(baseUri, level.ToString(System.Globalization.CultureInfo.InvariantCulture));
      }
   }
}
