using System;

namespace Engage.RecipientForms
{
	/// <summary>
	/// Base class for all the basic properties required to render a PICJ form
	/// </summary>
	public class RecipientJourneyFormBasicConfig : RecipientFormBasicConfig
	{
		/// <summary>
		/// Gets or sets child journey id that the form will load upon successful submission
		/// </summary>
		public Guid ChildJourneyId { get; set; }
		/// <summary>
		/// Gets or sets whether the form is being rendered by a simulation or a child journey that has been launched
		/// </summary>
		public bool IsSimulation { get; set; }

		/// <summary>
		/// Hides rather than overrides the base method; a call through a RecipientFormBasicConfig
		/// reference copies only the base fields.
		/// </summary>
		public void SetProperties(RecipientJourneyFormBasicConfig config)
		{
			base.SetProperties(config);
			ChildJourneyId = config.ChildJourneyId;
			IsSimulation = config.IsSimulation;
		}
	}
}
