/*
 * Serializable pair of a spell's icon sprite and the material used to render that icon, both
 * exposed read-only.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
	[Serializable]
	public class SpellVisualsDefinition
	{
		[SerializeField] private Sprite icon;
		[SerializeField] private Material iconMaterial;

		public Sprite Icon => icon;
		public Material IconMaterial => iconMaterial;
	}
}
