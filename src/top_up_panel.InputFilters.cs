/*
 * Filters typed or pasted text in the panel's text boxes. Most boxes accept only digits, and one
 * name box accepts anything but digits. On a bad character each handler shows a modal message and
 * then writes back the text with those characters removed, which raises the same handler once more
 * on clean text. The four recharge rows (number box plus amount box) form an unlock chain: a
 * non-empty amount opens the next number box, and an exactly 11-digit number opens its amount box.
 * Shortening or clearing a field makes every later box read-only again. Each TextChanged handler
 * catches its own exceptions, clears PanelLoading on the dispatcher and shows the exception
 * message.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Excel;
using Microsoft.Win32;
using Newtonsoft.Json;
using ComboBox = System.Windows.Controls.ComboBox;
using DataGrid = System.Windows.Controls.DataGrid;
using DataGridColumnHeader = System.Windows.Controls.Primitives.DataGridColumnHeader;
using MessageBox = System.Windows.MessageBox;
using TextBox = System.Windows.Controls.TextBox;

namespace Nortevo
{
    /// <summary>
    /// Interaction logic for top_up_panel.xaml
    /// </summary>
    public partial class top_up_panel
    {
        /// <summary>
        /// Head of the recharge chain. Once amount1 holds digits, it opens number2 and lets
        /// process_recharge take mouse hits. It then re-runs the later rules so rows that already
        /// hold text become editable in one pass. For example, amount1 "50", number2 "01xxxxxxxxx"
        /// (11 digits) and amount2 "20" leave amount2 and number3 editable. These checks only ever
        /// open boxes here and never close them, so a box opened earlier by another handler stays
        /// as it was.
        /// </summary>
        private void amount1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any exception from the regex calls or the control updates lands in the catch below,
            // so a failure never escapes the TextChanged event.
            try
            {
                // The pattern matches any single non-digit anywhere, so an empty box never matches.
                if (Regex.IsMatch(amount1.Text, "[^0-9]")) {
                    // MessageBox.Show is modal, so the bad characters stay visible in the box
                    // until the user dismisses the message and the strip below runs.
                    MessageBox.Show("Please enter only numbers.");
                    // Drops every non-digit wherever it stands, so pasted text such as "12a3"
                    // becomes "123" with one message. Assigning Text raises this handler again,
                    // which then sees only digits.
                    amount1.Text = Regex.Replace(amount1.Text, "[^0-9]", "");
                }
                else
                {
                    // Reached only when the text is all digits or empty, so the length alone
                    // decides the state: 0 locks the chain and anything above 0 opens it.
                    int textLength = amount1.Text.Length;
                    if (textLength>0) {
                        txt_msisdn_number2.IsReadOnly = false;
                        // IsHitTestVisible controls whether the button receives mouse input. It is
                        // switched back to false only in this handler's empty branch, so clearing
                        // a later amount leaves the button clickable.
                        process_recharge.IsHitTestVisible = true;
                        // Exact equality with 11 is needed. A 10- or 12-digit number in box 2 does
                        // not open amount2 here, and box 2's own handler keeps it locked for any
                        // length other than 11.
                        if (txt_msisdn_number2.Text.Length==11)
                        {
                            amount2.IsReadOnly = false;
                        }
                        if (amount2.Text.Length > 0)
                        {
                            txt_msisdn_number3.IsReadOnly = false;
                        }
                        if (txt_msisdn_number3.Text.Length == 11)
                        {
                            amount3.IsReadOnly = false;
                        }
                        if (amount3.Text.Length>0)
                        {
                            txt_msisdn_number4.IsReadOnly = false;
                        }
                        if (txt_msisdn_number4.Text.Length==11)
                        {
                            amount4.IsReadOnly = false;
                        }
                    }
                    else
                    {
                        // Clearing amount1 disables the button and makes all six later boxes
                        // read-only in one step. Their text is kept, not erased, so retyping an
                        // amount reopens them with their old values through the checks above.
                        process_recharge.IsHitTestVisible = false;
                        txt_msisdn_number2.IsReadOnly = true;
                        amount2.IsReadOnly = true;
                        txt_msisdn_number3.IsReadOnly = true;
                        amount3.IsReadOnly = true;
                        txt_msisdn_number4.IsReadOnly = true;
                        amount4.IsReadOnly = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Dispatcher.Invoke runs the delegate on the window's UI thread and waits for it.
                // TextChanged already fires on that thread, so the delegate runs at once.
                // PanelLoading is reset before the message so the panel does not stay in its
                // loading state after a failure.
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Gate for row 2. Only an exactly 11-digit number makes amount2 editable and lets the
        /// later rows reopen. Every other length closes amount2 and all boxes after it, including
        /// the partial lengths met while typing. Typing the eleventh digit opens the row, deleting
        /// one digit closes it again, and a twelfth digit also closes it.
        /// </summary>
        private void txt_msisdn_number2_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The digit check runs first, so the length test below never sees letters or
                // spaces, and "length 11" always means eleven digits.
                if (Regex.IsMatch(txt_msisdn_number2.Text, "[^0-9]") ) {
                    MessageBox.Show("Please enter only numbers.");
                    // Same non-digit strip as the amount boxes; the assignment re-enters this
                    // handler, which then re-checks the 11-digit rule on the stripped text.
                    txt_msisdn_number2.Text = Regex.Replace(txt_msisdn_number2.Text, "[^0-9]", "");
                }
                else
                {
                    int textLength = txt_msisdn_number2.Text.Length;
                    // After the early strip, length is the only rule applied to the number; its
                    // leading digits are not checked.
                    if (textLength==11)
                    {
                        amount2.IsReadOnly = false;
                        // With amount2 open, the same later rules as in amount1's handler are
                        // re-applied, so rows 3 and 4 come back if they were filled before this
                        // number was completed.
                        if (amount2.Text.Length>0)
                        {
                            txt_msisdn_number3.IsReadOnly = false;
                        }
                        if (txt_msisdn_number3.Text.Length == 11)
                        {
                            amount3.IsReadOnly = false;
                        }
                        if (amount3.Text.Length>0)
                        {
                            txt_msisdn_number4.IsReadOnly = false;
                        }
                        if (txt_msisdn_number4.Text.Length == 11)
                        {
                            amount4.IsReadOnly = false;
                        }
                    }
                    else
                    {
                        // Locks only the boxes after number2. amount1, number2 itself and the
                        // process_recharge button are left untouched.
                        amount2.IsReadOnly = true;
                        txt_msisdn_number3.IsReadOnly = true;
                        amount3.IsReadOnly = true;
                        txt_msisdn_number4.IsReadOnly = true;
                        amount4.IsReadOnly = true;
                    }
                }

            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Middle link for row 2. Any digits in amount2 open number3 and also set process_recharge
        /// clickable, even if amount1's handler had it off. An empty amount2 closes number3,
        /// amount3, number4 and amount4 but does not turn the button off.
        /// </summary>
        private void amount2_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(amount2.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    // Removes every non-digit, so "1,000" becomes "1000". The handler then runs
                    // again on the clean text and applies the unlock rules below.
                    amount2.Text = Regex.Replace(amount2.Text, "[^0-9]", "");
                }
                else
                {
                    int textLength = amount2.Text.Length;
                    if (textLength > 0)
                    {
                        txt_msisdn_number3.IsReadOnly = false;
                        process_recharge.IsHitTestVisible = true;
                        // Re-checks the later rows so that already-filled row 3 and row 4 boxes
                        // reopen when amount2 gets its first digit back.
                        if (txt_msisdn_number3.Text.Length == 11)
                        {
                            amount3.IsReadOnly = false;
                        }
                        if (amount3.Text.Length > 0)
                        {
                            txt_msisdn_number4.IsReadOnly = false;
                        }
                        if (txt_msisdn_number4.Text.Length == 11)
                        {
                            amount4.IsReadOnly = false;
                        }
                    }
                    else
                    {
                        // Only boxes from number3 onward are closed. Rows 1 and 2 keep their
                        // state, and process_recharge keeps whatever hit-test setting it had.
                        txt_msisdn_number3.IsReadOnly = true;
                        amount3.IsReadOnly = true;
                        txt_msisdn_number4.IsReadOnly = true;
                        amount4.IsReadOnly = true;
                    }
                }

            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }

        }

        /// <summary>
        /// Gate for row 3, with the same rule as number2: exactly 11 digits opens amount3 and
        /// re-checks row 4, and any other length closes amount3, number4 and amount4.
        /// </summary>
        private void txt_msisdn_number3_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(txt_msisdn_number3.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    txt_msisdn_number3.Text = Regex.Replace(txt_msisdn_number3.Text, "[^0-9]", "");
                }
                else
                {
                    int textLength = txt_msisdn_number3.Text.Length;
                    // A 10-digit entry takes the else branch, so amount3 stays read-only until the
                    // eleventh digit arrives.
                    if (textLength == 11)
                    {
                        amount3.IsReadOnly = false;
                        if (amount3.Text.Length > 0)
                        {
                            txt_msisdn_number4.IsReadOnly = false;
                        }
                        if (txt_msisdn_number4.Text.Length == 11)
                        {
                            amount4.IsReadOnly = false;
                        }
                    }
                    else
                    {
                        // Closes only what depends on this number, leaving rows 1 and 2 and the
                        // button unchanged.
                        amount3.IsReadOnly = true;
                        txt_msisdn_number4.IsReadOnly = true;
                        amount4.IsReadOnly = true;
                    }
                }

            }
            catch (Exception ex)
            {
              Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }

        }

        /// <summary>
        /// Middle link for row 3. Any digits open number4 and set the button clickable, and number4
        /// being exactly 11 digits also opens amount4. Empty text closes both row 4 boxes.
        /// </summary>
        private void amount3_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(amount3.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    amount3.Text = Regex.Replace(amount3.Text, "[^0-9]", "");
                }
                else
                {
                    int textLength = amount3.Text.Length;
                    if (textLength > 0)
                    {
                        txt_msisdn_number4.IsReadOnly = false;
                        process_recharge.IsHitTestVisible = true;
                        // Lets a row-4 number that was already complete become usable again as
                        // soon as amount3 is refilled.
                        if (txt_msisdn_number4.Text.Length == 11)
                        {
                            amount4.IsReadOnly = false;
                        }
                    }
                    else
                    {
                        txt_msisdn_number4.IsReadOnly = true;
                        amount4.IsReadOnly = true;
                    }
                }

            }
            catch (Exception ex)
            {
               Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Last gate in the chain. Only amount4 depends on this box, so the rule shrinks to opening
        /// amount4 at exactly 11 digits and closing it for any other length.
        /// </summary>
        private void txt_msisdn_number4_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(txt_msisdn_number4.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    txt_msisdn_number4.Text = Regex.Replace(txt_msisdn_number4.Text, "[^0-9]", "");
                }
                else
                {
                    int textLength = txt_msisdn_number4.Text.Length;
                    // Any length other than 11, including 0, keeps amount4 read-only, so row 4's
                    // amount cannot be typed against a partial number.
                    if (textLength == 11)
                    {
                        amount4.IsReadOnly = false;
                    }
                    else
                    {
                        amount4.IsReadOnly = true;
                    }

                }

            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// amount4 ends the chain, so after the digit filter there is nothing further to open or
        /// close.
        /// </summary>
        private void amount4_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // An empty box or a digits-only box does not match, so the handler does nothing
                // then.
                if (Regex.IsMatch(amount4.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    amount4.Text = Regex.Replace(amount4.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// From here on, each handler is a plain filter with no unlock logic. It checks one box for
        /// non-digits, warns, and writes back the digits-only text. None of these handlers reads
        /// sender; each works on the named control directly.
        /// </summary>
        private void dpdcCoustomerNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(dpdcCoustomerNo.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    // Assigning Text re-enters this handler once, with every non-digit gone.
                    dpdcCoustomerNo.Text = Regex.Replace(dpdcCoustomerNo.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        private void wasaCoustomerNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(wasaCoustomerNo.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    wasaCoustomerNo.Text = Regex.Replace(wasaCoustomerNo.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Works on westZoneCoustomerMobileNo, the same control the
        /// westZoneCoustomerMobileNo_TextChanged handler below works on, whichever control raised
        /// the event.
        /// </summary>
        private void westZoneCoustomerphone_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(westZoneCoustomerMobileNo.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    westZoneCoustomerMobileNo.Text = Regex.Replace(westZoneCoustomerMobileNo.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }

        }

        /// <summary>
        /// Filters westZoneCoustomerNumber. A pasted value such as "12 34-56" becomes "123456"
        /// after one message.
        /// </summary>
        private void westZoneCoustomerNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(westZoneCoustomerNumber.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    westZoneCoustomerNumber.Text = Regex.Replace(westZoneCoustomerNumber.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        private void wasaCoustomer_Mobile_No_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(wasaCoustomerMobileNo.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    wasaCoustomerMobileNo.Text = Regex.Replace(wasaCoustomerMobileNo.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// If both this handler and westZoneCoustomerphone_TextChanged are attached to the same
        /// box, each edit runs the check twice. After the first strip, the second check finds no
        /// match.
        /// </summary>
        private void westZoneCoustomerMobileNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(westZoneCoustomerMobileNo.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    westZoneCoustomerMobileNo.Text = Regex.Replace(westZoneCoustomerMobileNo.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Digit filter for beximco_account_number. Empty text does not match the pattern and is
        /// left alone.
        /// </summary>
        private void beximcoAccount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(beximco_account_number.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    beximco_account_number.Text = Regex.Replace(beximco_account_number.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Only digits 0 to 9 are kept, so a decimal point is removed, and "150.50" becomes
        /// "15050".
        /// </summary>
        private void beximcoAmount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(beximco_bill_amount.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    beximco_bill_amount.Text = Regex.Replace(beximco_bill_amount.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Digit filter for account_no, with the same strip-and-re-enter behavior as the other
        /// plain filters.
        /// </summary>
        private void QubeeAccount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(account_no.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    account_no.Text = Regex.Replace(account_no.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Removes separators and decimal points from bill_amount, because only 0 to 9 survive the
        /// replace.
        /// </summary>
        private void QubeeAmount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(bill_amount.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    bill_amount.Text = Regex.Replace(bill_amount.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }

        }

        /// <summary>
        /// Digit filter for polly_bill_pay_number.
        /// </summary>
        private void pollyBiddutbillNuber_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(polly_bill_pay_number.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    polly_bill_pay_number.Text = Regex.Replace(polly_bill_pay_number.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// As with the other amount boxes, a typed decimal point is removed rather than rejected,
        /// so the digits around it join up.
        /// </summary>
        private void pollyBiddutbillAmount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(polly_bill_pay_amount.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    polly_bill_pay_amount.Text = Regex.Replace(polly_bill_pay_amount.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }

        }

        /// <summary>
        /// polly_accountnumber and Polly_confirmaccnumber, filtered below, get the same filter, so
        /// both boxes hold only digits and can be compared digit for digit.
        /// </summary>
        private void pollyBiddutAccount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(polly_accountnumber.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    polly_accountnumber.Text = Regex.Replace(polly_accountnumber.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        private void pollyBiddutConfirmAccount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(Polly_confirmaccnumber.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    Polly_confirmaccnumber.Text = Regex.Replace(Polly_confirmaccnumber.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// The reverse of the other filters: it looks for any digit in pollycoustinername. Letters,
        /// spaces and punctuation all pass.
        /// </summary>
        private void pollyBiddutCustomerName_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // A name takes letters, so this box drops digits instead.
                if (Regex.IsMatch(pollycoustinername.Text, "[0-9]")) {
                    MessageBox.Show("Please enter only letters.");
                    // Only 0 to 9 are removed, so "Ann2e" becomes "Anne" and "O'Neil 3rd" becomes
                    // "O'Neil rd". The re-entered handler then finds no digit and stops.
                    pollycoustinername.Text = Regex.Replace(pollycoustinername.Text, "[0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }

        }

        /// <summary>
        /// Digit filter for coustomerphonenumber. Unlike the recharge numbers, no length rule is
        /// applied here.
        /// </summary>
        private void pollyBiddutCustomerPhone_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(coustomerphonenumber.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    coustomerphonenumber.Text = Regex.Replace(coustomerphonenumber.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }

        }

        /// <summary>
        /// Digit filter for dpdcPayerMBL. A leading "+" in a pasted number such as "+88..." is
        /// removed along with any spaces.
        /// </summary>
        private void dpdcPayerMBL_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(dpdcPayerMBL.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    dpdcPayerMBL.Text = Regex.Replace(dpdcPayerMBL.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Digit filter for descoBillNotextBox.
        /// </summary>
        private void descoBillNotextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(descoBillNotextBox.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    descoBillNotextBox.Text = Regex.Replace(descoBillNotextBox.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }

        }

        /// <summary>
        /// Digit filter for descoPayerMblnumber, again with no length check, so any count of digits
        /// is accepted.
        /// </summary>
        private void descoPayerMblnumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(descoPayerMblnumber.Text, "[^0-9]")) {
                    MessageBox.Show("Please enter only numbers.");
                    descoPayerMblnumber.Text = Regex.Replace(descoPayerMblnumber.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Opens a new trainTicket window built from the panel's username, password and id fields.
        /// PanelLoading is cleared before the window opens. ShowDialog is modal, so this handler
        /// returns only after the train ticket window closes. The handler has no try/catch, so a
        /// failure in the constructor or the dialog is not caught here.
        /// </summary>
        private void trainTicket_Click(object sender, RoutedEventArgs e)
        {
            trainTicket train_Ticket = new trainTicket(username, password, id);
            PanelLoading = false;
            train_Ticket.ShowDialog();
        }
    }
}
