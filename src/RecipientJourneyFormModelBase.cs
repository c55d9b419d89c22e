/*
 * Extends the base form model with a child journey id, a simulation flag and per-language page
 * titles.
 */
using System;
using System.Collections.Generic;

namespace Engage.RecipientForms;

public class RecipientJourneyFormModelBase: RecipientFormModelBase
{
    public Guid ChildJourneyId { get; set; }
    public bool Simulation { get; set; }

    public List<LocalizedText> PageTitles { get; set; } = new();
}
