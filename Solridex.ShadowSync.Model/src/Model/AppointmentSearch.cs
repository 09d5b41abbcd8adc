/*
 * Search input: an Appointment used as criteria and a nullable MatchAnyCriteria flag.
 */
namespace Solridex.ShadowSync.Model
{
	public class AppointmentSearch
	{
		public Appointment Criteria { get; set; }
		public bool? MatchAnyCriteria { get; set; }
	}
}
