/*
 * Extends a data-bound repeater so that, after its normal items are built, one more template is
 * instantiated once and appended to its child controls. A Text value is kept in view state, and
 * rendering falls through to the repeater.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EasyTrackerServerControl
{
    [
    DefaultProperty("Text"),
    ToolboxData("<{0}:EasyTrackerUpdateStream runat=server></{0}:EasyTrackerUpdateStream>")
    ]
    public class EasyTrackerUpdateStream : Repeater
    {
        /// <summary>
        /// Held in a plain field rather than view state, so the template is not kept across
        /// postbacks by this control itself.
        /// </summary>
        private ITemplate templateValue;

        /// <summary>
        /// Sets and gets the value of the input fields created by the control
        /// </summary>
        [
        DefaultValue(""),
        Localizable(true),
        Bindable(true),
        Category("Appearance")
        ]
        public string Text
        {
            get
            {
                String text = (String)ViewState["Text"];
                // View state yields null when Text was never set, so callers get an empty string
                // instead.
                return ((text == null) ? String.Empty : text);
            }
            set
            {
                ViewState["Text"] = value;
            }
        }

        [
        DefaultValue(typeof(ITemplate), ""),
        Browsable(false),
        Description("Control template"),
        TemplateContainer(typeof(EasyTrackerUpdateStream)),
        PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public virtual ITemplate Template
        {
            get
            {
                return this.templateValue;
            }
            set
            {
                this.templateValue = value;
            }
        }

        protected override void CreateControlHierarchy(bool useDataSource)
        {
            // The base call builds the repeater items first, so the template's container always
            // lands after them in Controls.
            base.CreateControlHierarchy(useDataSource);
            if (this.Template != null)
            {
                Control container = new Control();
                this.Template.InstantiateIn(container);
                this.Controls.Add(container);
                // Binding happens only when building from the data source; a rebuild without it
                // recreates the controls unbound.
                if (useDataSource)
                {
                    container.DataBind();
                }
            }
        }

        public override void RenderControl(HtmlTextWriter writer)
        {
            // Controls render in order, so the items come first and the template output follows.
            base.RenderControl(writer);
        }
    }
}
