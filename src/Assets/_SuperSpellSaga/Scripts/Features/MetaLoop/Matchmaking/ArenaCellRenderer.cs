/*
 * Renders one arena entry as a clickable list cell. It shows a fixed "Arena N" title and a
 * localized arena name, and forwards button clicks to whatever callback its owner assigns.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.UISystem.Lists.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Matchmaking
{
    public class ArenaCellRenderer : ListCellRenderer<MatchSetupDialog.ArenaEntry>
    {
	    [SerializeField]
	    private LocalizedTextComponent nameTxt;
	    [SerializeField]
	    private LocalizedTextComponent titleTxt;
	    [SerializeField]
	    private Button button;

	    public Action ClickCallback { get; set; }

	    /// <summary>
	    /// OnClick reads ClickCallback at click time, so the owner can assign or replace the
	    /// callback after this listener is registered.
	    /// </summary>
	    private void Awake() { button.onClick.AddListener(OnClick); }

	    public override void InitializeRenderer()
	    {
		    base.InitializeRenderer();
		    // An index of 3 gives "Arena 3", which is shown as it stands and not looked up as a
		    // key.
		    titleTxt.SetText(new FixedLocalizedText("Arena " + CellData.ArenaIndex));
		    nameTxt.SetText(new LocalizedText(CellData.ArenaName));
	    }

	    private void OnClick() { ClickCallback.TryInvoke(); }
    }
}
