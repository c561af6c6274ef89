/*
 * Checks that data binding an EasyTrackerUpdateStream renders its item template once per data
 * source entry, in order, then its main template.
 */
using System.IO;
using System.Web.UI;
using EasyTrackerServerControl;
using Xunit;

public class EasyTrackerUpdateStreamTests
{
    [Fact]
    public void DataBindRendersEachItemThenTheTemplate()
    {
        EasyTrackerUpdateStream stream = new EasyTrackerUpdateStream();
        stream.DataSource = new[] { "a", "b" };
        stream.ItemTemplate = Bound("DataItem");
        stream.Text = "t";
        stream.Template = Bound("Text");
        stream.DataBind();
        StringWriter html = new StringWriter();
        stream.RenderControl(new HtmlTextWriter(html));
        // "a" and "b" come from the two items, then "t" from Text.
        Assert.Equal("abt", html.ToString());
    }

    private static ITemplate Bound(string expression)
    {
        return new CompiledTemplateBuilder(c =>
        {
            LiteralControl literal = new LiteralControl();
            // The expression is read from the literal's binding container when DataBind runs, so
            // one helper serves both templates.
            literal.DataBinding += (s, e) => literal.Text = DataBinder.Eval(literal.BindingContainer, expression, "{0}");
            c.Controls.Add(literal);
        });
    }
}
