/*
 * Keeps one slot provider per player, so each player's grid slots are booked independently of the
 * others.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using ClassExtensions.Extensions;
using GameUtilities.Communication.Models.api;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities
{
    public class GridSlotModel : IModel
    {
        private readonly IDictionary<SuperSpellPlayer, GridSlotProvider> slotProviders;

        public GridSlotModel()
        {
            // Players are matched with SuperSpellPlayerComparer, so two player objects that are
            // equal under it share one provider.
            slotProviders = new Dictionary<SuperSpellPlayer, GridSlotProvider>(SuperSpellPlayerComparer.Instance);
        }

        public GridSlotProvider GetSlotProvider(SuperSpellPlayer player)
        {
            return slotProviders.GetOrAdd(player);
        }
    }
}
