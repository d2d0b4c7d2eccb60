/*
 * Displays and changes a set of loan offers held in shared arrays on _main, indexed by box. For an
 * outstanding loan, reset shows the amount, due date and remaining balance, with a Repay button
 * enabled only when money covers the balance. For an untaken loan it shows the amount, a one-year
 * term and the repay total, with an Accept button. accept takes or repays loan i. The static
 * loancheck charges a twelfth of the repay total each month and sets refresh, so Update redraws
 * the boxes on the next frame.
 */
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;
using I2.Loc;

public class loanManager : MonoBehaviour
{
	public LoanBoxPointers[] boxes;
	public _main globs;
	public static bool refresh;

	public static loanManager me = null;

	void OnEnable()
	{
		me = this;
		reset ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (refresh) {
			reset ();
			refresh = false;
		}
	}

	public void reset()
	{
		globs = _main.vars ();
		for (int i = 0; i < boxes.Length; i++) {
			// An outstanding loan shows its due date and remaining balance, and an untaken one
			// shows the offer terms.
			if (globs.loanOut [i]) {
				//showing due amount
				//calculate each thing
				//y
				int y = Mathf.FloorToInt(globs.loanDueDate [i] / 336) + 1;
				//m
				int m = (Mathf.FloorToInt(globs.loanDueDate [i] / 28)) % 12 + 1;
				//d
				int d = (globs.loanDueDate [i] % 28) + 1;

				// y, m and d above count from 1, using 28-day months and 336-day years. For
				// example, due day 400 gives Y = 400/336 + 1 = 2, M = (400/28) % 12 + 1 = 3 and D
				// = 400 % 28 + 1 = 9.
				boxes [i].amount.text = LocalizationManager.GetTermTranslation ("Loan Amount") + ": $" + globs.loanAmounts [i].ToString ("N0") + "K";
				boxes [i].term.text = LocalizationManager.GetTermTranslation ("Due") + ": <size=15>M</size>" + m + " <size=15>D</size>" + d + " <size=15>Y</size>" + y;
				boxes [i].remaingDue.text = LocalizationManager.GetTermTranslation ("Due") + ": $" + globs.loanRemaining [i].ToString ("N0") + "K";
				boxes [i].buttonText.text = LocalizationManager.GetTermTranslation ("Repay");
				// Repay is disabled while money is below the remaining balance.
				if (globs.money < globs.loanRemaining [i]) {
					
					boxes [i].button.interactable = false;
				} else {
					boxes [i].button.interactable = true;
				}
			} else {
				
				//calculate each thing
				boxes [i].amount.text = LocalizationManager.GetTermTranslation ("Loan Amount") + ": $" + globs.loanAmounts [i].ToString ("N0") + "K";

				boxes [i].term.text = LocalizationManager.GetTermTranslation ("Term") + ": " + LocalizationManager.GetTermTranslation ("1 Year");

				boxes [i].remaingDue.text = LocalizationManager.GetTermTranslation ("Repay") + ": $" + globs.repayAmounts [i].ToString ("N0") + "K";
				boxes [i].buttonText.text = LocalizationManager.GetTermTranslation ("Accept");
				boxes [i].button.interactable = true;
			}
		}
	}

	public void accept(int i)
	{
		// Out-of-range indices are ignored. accept uses the globs stored by the last reset rather
		// than fetching it again.
		if (i < 0 || i >= globs.loanOut.Length) {
			return;
		}

		// Repaying pays the whole remaining balance at once as a type-4 expense and clears the
		// slot.
		if (globs.loanOut [i]) {
			//repay
			globs.expenseothertype (globs.loanRemaining [i], 4);
			globs.loanOut [i] = false;
			globs.loanRemaining [i] = 0;
			globs.loanDueDate [i] = 0;
		} else {
			// Taking a loan adds its amount as type-4 revenue and sets the debt to
			// repayAmounts[i], due 336 days later. It also records the day within the 28-day month
			// on which monthly payments fall.
			globs.revenueothertype (globs.loanAmounts [i],4, false);
			globs.loanOut [i] = true;
			globs.loanRemaining [i] = globs.repayAmounts [i];
			globs.loanDueDate [i] = globs.day + 336;
			globs.loanPaymentDay [i] = globs.day % 28;
		}

		reset ();
	}


	public static void loancheck()
	{
		_main v = _main.vars ();
		for (int i = 0; i < v.loanOut.Length; i++) {
			// Payment happens only on the day of the month matching loanPaymentDay. For example, a
			// loan taken on day 30 pays on days 58, 86 and so on.
			if (v.loanOut [i] && v.loanPaymentDay[i] == v.day % 28) {
				//pay the loan monthly
				v.expenseothertype (v.repayAmounts[i] / 12f, 4);
				v.loanRemaining [i] = v.loanRemaining [i] - (v.repayAmounts[i] / 12f);
				//check if the term is over
				if (v.loanDueDate [i] <= v.day) {
					v.loanOut [i] = false;
					v.loanDueDate [i] = 0;
				}
				refresh = true; //update the ui next frame
			}
		}
	}
}
