/*
 * Puts a pooled marker over each new spell in a spell collection, keyed by spell so single markers
 * can be returned. SetNewSpells first returns all markers to the pool. It then takes one marker
 * per spell and places it at that spell's widget position in the collection.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.Widgets
{
	public class NewSpellsWidget : AWidget
	{
		[SerializeField]
		private GameObject prefab;

		private GameObjectPool pool;

		/// <summary>
		/// The input list must not repeat a spell, since Dictionary.Add rejects duplicate keys.
		/// </summary>
		private Dictionary<SpellVO, GameObject> cells;

		protected override void InitializeWidget()
		{
			base.InitializeWidget();
			// The pool and map are created here, so Clear and the other methods need
			// initialization first.
			pool = new GameObjectPool(10, prefab, transform);
			cells = new Dictionary<SpellVO, GameObject>(25);
		}

        public void SetNewSpells(List<SpellVO> newSpellsList, global::Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View.SpellTreeSpellCollectionWidget collectionWidget)
        {
            Clear();
            foreach (SpellVO spellVo in newSpellsList)
            {
                GameObject cellInstance = pool.Get();
                // The world position is copied once, so markers do not follow later moves of the
                // spell widget.
                cellInstance.transform.position = collectionWidget.GetSpellWidget(spellVo).transform.position;
                
                cells.Add(spellVo, cellInstance);
            }
        }

		public void Clear()
		{
            pool.Pool(cells.Values);
			cells.Clear();
		}

		public void RemoveNewSpell(SpellVO spell)
		{
            GameObject cellInstance;
            // Spells that have no marker are ignored.
            if (cells.TryGetValue(spell, out cellInstance))
            {
                pool.Pool(cellInstance);
                cells.Remove(spell);
            }
		}
	}
}
