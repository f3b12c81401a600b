/*
 * Checks the expression parser and its editor dialog. A variable and a function evaluate together,
 * and the syntax check flags an unclosed brace. A JavaScript function added to the JavaScript
 * parser can be called by name from an expression. The editor form gives back the text it holds
 * when Save is clicked while it is shown modally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Belveza.Parsers.Expressions;
using Belveza.Parsers.Expressions.JavaScript;
using Xunit;
using EditorForm = Belveza.Parsers.Expressions.UI.FormExpressionEditor;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    public class ExpressionTests
    {
        [Fact]
        public void ExpressionWithAFunctionAndAVariableEvaluates()
        {
            // The keys keep their braces and angle brackets, the same tokens as in the expression
            // text, so Concat receives "INV", "-" and "4711" and joins them to "INV-4711".
            var values = new ExpressionDictionary { ["{Invoice.Number}"] = "4711", ["<Prefix>"] = "INV" };

            Assert.Equal("INV-4711", new ExpressionParser().Eval("Concat(<Prefix>, '-', {Invoice.Number})", values));
        }

        [Fact]
        public void CheckExpressionReportsAMalformedExpression()
        {
            Assert.True(ExpressionParser.CheckExpression("Left({Subject}, 10)"));
            // The closing brace of {Subject is missing. The overload with out arrays has to fill
            // problems for this to pass; missed is not looked at.
            Assert.False(ExpressionParser.CheckExpression("Left({Subject, 10)", out string[] problems, out string[] missed));
            Assert.NotEmpty(problems);
        }

        [Fact]
        public void UserJavaScriptFunctionIsCallableFromAnExpression()
        {
            var parser = new ExpressionParserJS(false);
            parser.AddJavaScriptCode("function shout(text) { return text.toUpperCase() + '!'; }");

            Assert.Equal("HELLO!", parser.Eval("shout('hello')", new ExpressionDictionary()));
        }

        /// <summary>
        /// Walks the control tree depth first and yields the items of every ToolStrip at any depth,
        /// so a button is found wherever the form nests its strip. A strip's own child controls are
        /// searched as well.
        /// </summary>
        private static IEnumerable<ToolStripItem> Items(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is ToolStrip strip)
                    foreach (ToolStripItem item in strip.Items)
                        yield return item;
                foreach (ToolStripItem item in Items(control))
                    yield return item;
            }
        }

        [Fact]
        public void EditorReturnsTheEditedTextAfterOK()
        {
            using (var editor = new EditorForm(EditorForm.ExpressionEditorViewMode.Expression, false) { ExpressionText = "Left({Subject}, 10)" })
            {
                // Shown is raised after ShowDialog has started its modal loop, so this handler
                // plays the user inside the dialog; without it ShowDialog would block the test.
                editor.Shown += (s, e) =>
                {
                    editor.ExpressionText = "Upper({Subject})";
                    // The ampersand is removed so that a mnemonic caption such as "&Save" still
                    // matches "Save".
                    Items(editor).First(i => i.Text.Replace("&", "") == "Save").PerformClick();
                };

                Assert.Equal(DialogResult.OK, editor.ShowDialog());
                // The text is read after the dialog has closed but before the using block disposes
                // the form.
                Assert.Equal("Upper({Subject})", editor.ExpressionText);
            }
        }
    }
}
