/*
 * Edits the quantity and total amount of one sale line in a dialog and returns both to
 * SalesActivity. OnCreate reads price, discount and tax from the intent extras into fields and
 * shows the starting total. That total uses the same discount-then-tax steps as the quantity
 * handler. Editing the quantity recomputes the total, and editing the total works the quantity
 * back out. The two need_*_calculate flags keep each handler's write from setting off the other.
 * The plus and minus buttons step either field by 1. OK returns the trimmed text of both fields
 * with the incoming "clicked_index".
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;

using System;

namespace ObdeVel
{
    [Activity(Label = "Edit", Theme = "@android:style/Theme.Dialog")]
    public class VoucherDetail_EditItemActivity : Activity
    {
        /// <summary>
        /// Unit price, set once in OnCreate and used by both TextChanged handlers.
        /// </summary>
        decimal price_value;
        /// <summary>
        /// tax_value and discount_value are set only when their settings are on and stay 0
        /// otherwise. The handlers check the same settings before using them.
        /// </summary>
        decimal tax_value ;
        decimal discount_value;

        /// <summary>
        /// Both flags are true except while one handler writes the other field. That blocks an
        /// endless back-and-forth of TextChanged events.
        /// </summary>
        bool need_qty_calculate;
        bool need_amount_calculate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Custom_SaleVoucherDetailEditItem_Layout);

            need_qty_calculate = true;
            need_amount_calculate = true;

            TextView tv_edititemname = FindViewById<TextView>(Resource.Id.edititemname_in_Custom_EditItem_Layout);
            EditText txt_edit_qty = FindViewById<EditText>(Resource.Id.edit_qty_in_Custom_EditItem_Layout);
            TextView tv_price = FindViewById<TextView>(Resource.Id.price_in_Custom_EditItem_Layout);

            string sale_itemid = Intent.GetStringExtra("sale_itemid") ?? "";
            string sale_itemname = Intent.GetStringExtra("sale_itemname") ?? "";
            // A missing number extra defaults to "0". Text that is not a number makes
            // decimal.Parse throw.
            string sale_qty = Intent.GetStringExtra("sale_qty") ?? "0";
            string sale_price = Intent.GetStringExtra("sale_price") ?? "0";
            string sale_discount = Intent.GetStringExtra("sale_discount") ?? "0";
            string sale_tax = Intent.GetStringExtra("sale_tax") ?? "0";

            string price_text = ""; 
            price_value = decimal.Parse(sale_price);
            // Starting line amount before discount and tax: qty 2 at price 1000 gives 2000.
            decimal amount = decimal.Parse(sale_qty) * price_value;

            if (Public_Variables.DiscountWithSalePrice_SPDIS)
            {
                decimal temp_discount = 0;
                discount_value = decimal.Parse(sale_discount);
                if (Public_Variables.DiscoutTypeOption_DISTY == "p")
                {
                    if (decimal.Parse(sale_discount) > 0)
                    {
                        price_text += " - " + decimal.Parse(sale_discount).ToString("N" + Public_Variables.public_discount_dec_places.ToString()) + "% dis";
                        // A percentage discount is taken from the whole line amount: 2000 / 100 ×
                        // 5 = 100, so the amount becomes 1900.
                        temp_discount = (amount / 100) * discount_value;
                    }

                }
                else if (Public_Variables.DiscoutTypeOption_DISTY == "a")
                {
                    if (decimal.Parse(sale_discount) > 0)
                    {
                        price_text += " - " + decimal.Parse(sale_discount).ToString("N" + Public_Variables.public_discount_dec_places.ToString()) + "Ks dis";
                        // An "a" discount is per unit, so it is multiplied by the quantity: 50 × 2
                        // = 100.
                        temp_discount = discount_value * decimal.Parse(sale_qty);                        
                    }
                }
                // For a discount type other than "p" or "a", or a zero discount, temp_discount
                // stays 0 and the amount does not change.
                amount = amount - temp_discount;

            } // Discount;

            if (Public_Variables.TaxWithSalePrice_SPTAX)
            {
                tax_value = decimal.Parse(sale_tax);

                if (decimal.Parse(sale_tax) > 0)
                {
                    price_text += " + " + decimal.Parse(sale_tax).ToString("N" + Public_Variables.public_tax_dec_places.ToString()) + "% tax";
                }
                // Tax is a percentage of the amount after discount, so 1900 at 5% adds 95, giving
                // 1995. A zero tax adds nothing.
                decimal temp_tax = (amount / 100) * tax_value;
                amount = amount + temp_tax;
            } // tax

            tv_edititemname.Text = sale_itemname;
            // Same price label format as the detail row in VoucherDetailRecViewAdapter.
            tv_price.Text = "Price : " + decimal.Parse(sale_price).ToString("N" + Public_Variables.public_price_dec_places.ToString()) + price_text ;
            txt_edit_qty.Text = decimal.Parse(sale_qty).ToString("N" + Public_Variables.public_qty_dec_places.ToString());
            // Puts the cursor at the end so typing adds to the quantity.
            txt_edit_qty.SetSelection(txt_edit_qty.Text.Length);

            EditText txt_edittotalamount = FindViewById<EditText>(Resource.Id.edittotalamount_in_Custom_EditItem_Layout);
            txt_edittotalamount.Text = amount.ToString("N" + Public_Variables.public_price_dec_places.ToString());

            Button cmdplus = FindViewById<Button>(Resource.Id.CmdPlusQty_in_Custom_EditItem_Layout);
            cmdplus.Click += CmdPlus_Click;

            Button cmdminus = FindViewById<Button>(Resource.Id.CmdMinusQty_in_Custom_EditItem_Layout);
            cmdminus.Click += CmdMinus_Click;

            Button cmdplus_in_qtyedit = FindViewById<Button>(Resource.Id.CmdPlusAmount_in_Custom_EditItem_Layout);
            cmdplus_in_qtyedit.Click += CmdPlusAmount_in_QtyEdit_Click;

            Button cmdminus_in_qtyedit = FindViewById<Button>(Resource.Id.CmdMinusAmount_in_Custom_EditItem_Layout);
            cmdminus_in_qtyedit.Click += CmdMinusAmount_in_QtyEdit_Click;

            Button cmdok = FindViewById<Button>(Resource.Id.CmdOk_Edit_In_Custom_EditItem_Layout);
            cmdok.Click += OK_button_Click;

            EditText txt_qty = FindViewById<EditText>(Resource.Id.edit_qty_in_Custom_EditItem_Layout);
            // Both TextChanged handlers are attached only after the starting texts are set, so
            // filling the fields does not start a recalculation.
            txt_qty.TextChanged += Txt_qty_TextChanged;

            EditText txt_totalt = FindViewById<EditText>(Resource.Id.edittotalamount_in_Custom_EditItem_Layout);
            txt_totalt.TextChanged += Txt_amount_TextChanged;
        }

        /// <summary>
        /// Lowers the total by 1. Text that is not a number is reset to "0". Otherwise the value is
        /// first rounded to the price decimal places, and the step is taken only if the result
        /// stays at 0 or more, so 0.5 is left as it is. The plain new text fires
        /// Txt_amount_TextChanged, which recomputes the quantity.
        /// </summary>
        private void CmdMinusAmount_in_QtyEdit_Click(object sender, EventArgs e)
        {
            EditText txt_edittotalamount = FindViewById<EditText>(Resource.Id.edittotalamount_in_Custom_EditItem_Layout);
            if (!decimal.TryParse(txt_edittotalamount.Text.Trim(), out decimal temp_amount))
            {
                txt_edittotalamount.Text = "0";
                return;
            }
            // Rounds by formatting with "N" and parsing again: with 2 places, 12.349 becomes
            // 12.35.
            decimal totalAmount = decimal.Parse(temp_amount.ToString("N" + Public_Variables.public_price_dec_places.ToString()));
            if (totalAmount - 1 >= 0)
            {
                txt_edittotalamount.Text = (totalAmount - 1).ToString();
                txt_edittotalamount.SetSelection(txt_edittotalamount.Text.Length);
            }
        }

        /// <summary>
        /// Raises the total by 1 with no upper limit; text that is not a number becomes "1".
        /// </summary>
        private void CmdPlusAmount_in_QtyEdit_Click(object sender, EventArgs e)
        {
            EditText txt_edittotalamount = FindViewById<EditText>(Resource.Id.edittotalamount_in_Custom_EditItem_Layout);
            if (!decimal.TryParse(txt_edittotalamount.Text.Trim(), out decimal temp_amount))
            {
                txt_edittotalamount.Text = "1";
                return;
            }
            decimal totalAmount = decimal.Parse(temp_amount.ToString("N" + Public_Variables.public_price_dec_places.ToString()));
            txt_edittotalamount.Text = (totalAmount + 1).ToString();
            txt_edittotalamount.SetSelection(txt_edittotalamount.Text.Length);
        }

        /// <summary>
        /// Works the quantity out from a typed total by dividing by the unit price after discount
        /// and tax. Here any type other than "p" counts as a per-unit amount. For example, price
        /// 1000 with 5% discount and 5% tax gives 950 + 47.5 = 997.5, so a total of 1995 gives qty
        /// 2.
        /// </summary>
        private void Txt_amount_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (need_amount_calculate)
            {
                decimal qty_value = 0;
                // A total that does not read as a number yet, such as "" or a lone ".", counts as 0.
                decimal amt_value;
                if (decimal.TryParse(e.Text.ToString(), out amt_value))
                {

                    decimal discountAmount = price_value;
                    if (Public_Variables.DiscountWithSalePrice_SPDIS)
                    {
                        if (Public_Variables.DiscoutTypeOption_DISTY == "p")
                        {
                            discountAmount = price_value - (price_value / 100) * discount_value;
                        }
                        else
                        {
                            discountAmount = price_value - discount_value;
                        }
                    } // Calculate Discount

                    decimal taxAmount = 0;
                    if (Public_Variables.TaxWithSalePrice_SPTAX)
                    {
                        taxAmount = (discountAmount / 100) * tax_value;
                    } // Calculate Tax

                    decimal result = discountAmount + taxAmount;

                    // A unit price that comes to 0 falls back to the list price. If that is still
                    // 0 the quantity is set to 0, which avoids dividing by zero.
                    if (result == 0)
                    {
                        result = price_value;
                    }

                    if (result == 0)
                    {
                        qty_value = 0;
                    }
                    else
                    {
                        qty_value = amt_value / result;
                    }
                }

                // Stops the quantity write from recomputing the total, so the total stays as
                // typed. The quantity is rounded to the qty decimal places; 1000 / 997.5 shows as
                // "1" with 0 places.
                need_qty_calculate = false;
                EditText txt_editqty = FindViewById<EditText>(Resource.Id.edit_qty_in_Custom_EditItem_Layout);
                txt_editqty.Text = qty_value.ToString("N" + Public_Variables.public_qty_dec_places.ToString());
                need_qty_calculate = true;
            }
        }

        /// <summary>
        /// Computes the total from the quantity: qty × price, minus the discount, plus tax on what
        /// is left. A "p" discount is a percentage of the amount; any other type is per unit × qty.
        /// This matches OnCreate, except that OnCreate applies a per-unit discount only for "a".
        /// </summary>
        private void Txt_qty_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (need_qty_calculate)
            {
                decimal amount_value = 0;
                // A quantity that does not read as a number yet, such as "" or a lone ".", counts as 0.
                decimal qty_value;
                if (decimal.TryParse(e.Text.ToString(), out qty_value))
                {
                    amount_value = qty_value * price_value;

                    if (Public_Variables.DiscountWithSalePrice_SPDIS)
                    {
                        decimal discountAmount = 0;

                        if (Public_Variables.DiscoutTypeOption_DISTY == "p")
                        {
                            discountAmount = (amount_value / 100) * discount_value;
                        }
                        else
                        {
                            discountAmount = discount_value * qty_value;
                        }

                        amount_value = amount_value - discountAmount; 
                    } // Calculate Discount

                    if (Public_Variables.TaxWithSalePrice_SPTAX)
                    {
                        decimal taxAmount = (amount_value / 100) * tax_value;
                        amount_value = amount_value + taxAmount; 
                    } // Calculate Tax


                }

                // Stops the total write from recomputing the quantity, so the typed quantity is
                // not rewritten.
                need_amount_calculate = false;
                EditText txt_edittotalamount = FindViewById<EditText>(Resource.Id.edittotalamount_in_Custom_EditItem_Layout);
                txt_edittotalamount.Text = amount_value.ToString("N" + Public_Variables.public_price_dec_places.ToString());
                need_amount_calculate = true;
            }

        }

        private void OK_button_Click(object sender, EventArgs e)
        {
            EditText txtqty = FindViewById<EditText>(Resource.Id.edit_qty_in_Custom_EditItem_Layout);
            EditText txtamt = FindViewById<EditText>(Resource.Id.edittotalamount_in_Custom_EditItem_Layout);

            Intent result = new Intent(this, typeof(SalesActivity));
            // "clicked_index" is copied from the incoming intent unchanged so the caller knows
            // which line was edited.
            result.PutExtra("clicked_index", Intent.GetStringExtra("clicked_index"));
            // The values go back as the displayed text, so they can hold group separators from the
            // "N" format.
            result.PutExtra("sale_qty", txtqty.Text.Trim());
            result.PutExtra("sale_total_amount", txtamt.Text.Trim());

            SetResult(Result.Ok, result);
            Finish();
        }

        /// <summary>
        /// Lowers the quantity by 1, rounded to the qty decimal places and never below 0. Text that
        /// is not a number resets to "0". The change fires Txt_qty_TextChanged, which recomputes
        /// the total.
        /// </summary>
        private void CmdMinus_Click(object sender, EventArgs e)
        {
            EditText txt_editqty = FindViewById<EditText>(Resource.Id.edit_qty_in_Custom_EditItem_Layout);
            if (!decimal.TryParse(txt_editqty.Text.Trim(), out decimal temp_qty))
            {
                txt_editqty.Text = "0";
                return;
            }
            decimal qty = decimal.Parse(temp_qty.ToString("N" + Public_Variables.public_qty_dec_places.ToString()));
            if (qty - 1 >= 0)
            {
                txt_editqty.Text = (qty - 1).ToString();
                txt_editqty.SetSelection(txt_editqty.Text.Length);
            }
        }

        /// <summary>
        /// Raises the quantity by 1 after rounding to the qty decimal places; text that is not a
        /// number becomes "1".
        /// </summary>
        private void CmdPlus_Click(object sender, EventArgs e)
        {
            EditText txt_editqty = FindViewById<EditText>(Resource.Id.edit_qty_in_Custom_EditItem_Layout);
            if (!decimal.TryParse(txt_editqty.Text.Trim(), out decimal temp_qty))
            {
                txt_editqty.Text = "1";
                return;
            }
            decimal qty = decimal.Parse(temp_qty.ToString("N" + Public_Variables.public_qty_dec_places.ToString()));
            txt_editqty.Text = (qty + 1).ToString();
            txt_editqty.SetSelection(txt_editqty.Text.Length);
        }
    }
}
