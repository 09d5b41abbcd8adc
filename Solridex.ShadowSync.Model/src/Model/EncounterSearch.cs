/*
 * Search keys as strings: order number, patient ID and patient name.
 */
namespace Solridex.ShadowSync.Model
{
	public class EncounterSearch
	{
		public string OrderNumber { get; set; }
		public string PatientId { get; set; }
		public string PatientName { get; set; }
	}
}
