/*
 * Shows devices in a drop-down list that draws its own items: the box draws each item's name in
 * black, then asks the item to draw its status label just right of the measured name width. Items
 * are equal when their Udn matches, so an existing entry can be found and refreshed in place with
 * Update. A manual entry gets a random Udn and draws no status.
 */
using System;
using System.Windows.Forms;


namespace com.obrovan.agri.discovery.upnp
{
    public class VelosDeviceSelector : System.Windows.Forms.ComboBox
    {

        public VelosDeviceSelector()
        {
            // OwnerDrawFixed makes OnDrawItem run for every entry, and DropDownList stops the user
            // typing free text.
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            // Index is -1 when there is no item to draw, and then only the background and focus
            // are drawn.
            if (e.Index >= 0)
            {
                // Every entry must be a VelosDeviceItem, or the cast gives null here.
                VelosDeviceItem item = this.Items[e.Index] as VelosDeviceItem;
                // The name's width sets where the status label starts. For example, a name 80
                // pixels wide puts the label at Left + 85.
                System.Drawing.SizeF textSize = e.Graphics.MeasureString(item.FriendlyName, e.Font);
                e.Graphics.DrawString(item.FriendlyName, e.Font, System.Drawing.Brushes.Black, e.Bounds.Left, e.Bounds.Top + 2);
                item.DrawState(e, textSize.Width);
            }
            base.OnDrawItem(e);
        }
    }

    public class VelosDeviceItem
    {
        public string Udn { get; private set; }
        public string FriendlyName { get; private set; }
        public string Url { get; private set; }
        public bool Online { get; private set; }

        public VelosDeviceItem(string udn, string friendlyName, string url)
        {
            this.Udn = udn;
            this.FriendlyName = friendlyName;
            this.Url = url;
        }

        public VelosDeviceItem(VelosDevice device, bool online)
            : this(device.Udn, device.FriendlyName, device.PresentationUrl.ToString())
        {
            this.Online = online;
        }


        public virtual void DrawState(System.Windows.Forms.DrawItemEventArgs e, float offSet)
        {
            if (this.Online)
            {
                e.Graphics.DrawString("(online)", e.Font, System.Drawing.Brushes.Green, e.Bounds.Left + offSet + 5, e.Bounds.Top + 2);
                
            }
            else
            {
                e.Graphics.DrawString("(offline)", e.Font, System.Drawing.Brushes.Red, e.Bounds.Left + offSet + 5, e.Bounds.Top + 2);
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }
            // The exact type check means an item and a ManualVelosDeviceItem with the same Udn are
            // not equal when the other object is the manual one.
            if (obj.GetType() != typeof(VelosDeviceItem))
            {
                return false;
            }
            VelosDeviceItem o = (VelosDeviceItem)obj;

            return this.Udn == o.Udn;
        }

        public override int GetHashCode()
        {
            // A null Udn hashes to 0, which agrees with Equals, since two null Udns compare equal.
            if(this.Udn == null){
                return 0;
            }
            return this.Udn.GetHashCode();
        }

        //Update this instance
        internal void Update(VelosDeviceItem item)
        {
            // Udn is left unchanged because Equals and GetHashCode depend on it.
            this.Url = item.Url;
            this.FriendlyName = item.FriendlyName;
            this.Online = item.Online;
        }
    }

    public class ManualVelosDeviceItem : VelosDeviceItem
    {
        public ManualVelosDeviceItem()
            : base(Guid.NewGuid().ToString(), "Manual device", null)
        {
        }

        public override void DrawState(System.Windows.Forms.DrawItemEventArgs e, float offSet)
        {
            //Draw nothing
            return;
        }
    }
}
