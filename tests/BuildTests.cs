/*
 * Builds a loans panel in code inside a registered scene, loads that scene with one loan already
 * out, and checks what the loan manager writes into the two boxes and their buttons.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildTests
{
	[Fact]
	public void LoanScreenDrawsBothBoxesWhenEnabled()
	{
		Engine.Reset(Path.GetTempPath());
		_main.init();
		_main.vars().money = 100;
		_main.vars().loanOut[1] = true;
		_main.vars().loanRemaining[1] = 1750;
		_main.vars().loanDueDate[1] = 400;
		loanManager lm = null;
		// The builder only creates and wires the objects; the manager fills the boxes once
		// LoadScene runs it.
		Engine.RegisterScene("T", () => {
			GameObject panel = new GameObject("Loans");
			lm = panel.AddComponent<loanManager>();
			lm.boxes = new LoanBoxPointers[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject box = new GameObject("Box" + i);
				box.transform.SetParent(panel.transform, false);
				LoanBoxPointers b = box.AddComponent<LoanBoxPointers>();
				b.amount = box.AddComponent<TextMeshProUGUI>();
				b.term = new GameObject("term").AddComponent<TextMeshProUGUI>();
				b.remaingDue = new GameObject("due").AddComponent<TextMeshProUGUI>();
				b.buttonText = new GameObject("bt").AddComponent<TextMeshProUGUI>();
				b.button = box.AddComponent<Button>();
				lm.boxes[i] = b;
			}
		});
		Engine.LoadScene("T");
		Assert.Same(lm, loanManager.me);
		Assert.Contains("500", lm.boxes[0].amount.text);
		Assert.Contains("Accept", lm.boxes[0].buttonText.text);
		Assert.Contains("M</size>3", lm.boxes[1].term.text);
		Assert.Contains("Y</size>2", lm.boxes[1].term.text);
		Assert.False(lm.boxes[1].button.interactable);
	}
}
