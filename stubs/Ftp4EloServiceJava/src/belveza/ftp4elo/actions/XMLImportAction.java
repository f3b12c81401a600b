// Stand-in for the import service's XML import action (belveza-ftp4elo.jar, main class
// belveza.ftp4elo.actions.XMLImportAction) in the simulation mode the import-rule dialog starts:
//   /c FOLDER /d JOBINDEX /a ACTIONINDEX /i SAMPLE [/i SAMPLE ...]
// FOLDER holds copies of server.xml and of the import-rules file; JOBINDEX is the position of the
// import job in server.xml, ACTIONINDEX the position of its XML import action, whose
// ImportRulesFile names the rules file. Each SAMPLE is a meta document (<XMLMetaDocument> or an
// <XMLMetaDocumentContainer> of them). Nothing is imported: for each sample and each rule of the
// file the rule's keywording is evaluated as far as this stand-in can -- {Field} is the meta key's
// value, 'text' a constant, + joins them, a Condition "A = B" or "A <> B" is compared -- and
// written to FOLDER/<sample>.simulation.xml, which the dialog shows by opening FOLDER:
//   <Simulation Input=".." ImportDir=".." RulesFile=".."><ImportRule Name=".." DocType="..">
//   <ShortName>..</ShortName><Field Name="DEST">value</Field>...</ImportRule></Simulation>
// An expression with anything else (functions, scripts) is written with its fields filled in and
// Evaluated="false". Exit code 0 on success; 1 with the error on standard error.
package belveza.ftp4elo.actions;

import java.io.File;
import java.nio.charset.StandardCharsets;
import java.nio.file.Files;
import java.util.ArrayList;
import java.util.LinkedHashMap;
import java.util.List;
import java.util.Map;
import javax.xml.parsers.DocumentBuilderFactory;
import org.w3c.dom.Document;
import org.w3c.dom.Element;
import org.w3c.dom.Node;

public final class XMLImportAction
{
    public static void main(String[] args)
    {
        String folder = null;
        int job = -1;
        int action = -1;
        List<String> inputs = new ArrayList<>();
        for (int n = 0; n + 1 < args.length; n += 2)
        {
            switch (args[n].toLowerCase())
            {
                case "/c": folder = args[n + 1]; break;
                case "/d": job = Integer.parseInt(args[n + 1].trim()); break;
                case "/a": action = Integer.parseInt(args[n + 1].trim()); break;
                case "/i": inputs.add(args[n + 1]); break;
                default: break;
            }
        }

        try
        {
            if (folder == null || job < 0 || action < 0)
                throw new Exception("Usage: /c folder /d job index /a action index /i sample ...");

            Element config = parse(new File(folder, "server.xml")).getDocumentElement();
            Element importDir = nth(child(config, "ImportDirs"), job);
            if (importDir == null)
                throw new Exception("server.xml has no import job at index " + job);
            Element importAction = nth(child(importDir, "Actions"), action);
            if (importAction == null)
                throw new Exception("The import job " + text(importDir, "Alias") + " has no action at index " + action);
            String rulesFile = text(importAction, "ImportRulesFile");
            if (rulesFile.isEmpty())
                throw new Exception("The action at index " + action + " of import job " + text(importDir, "Alias") + " names no import rules file");
            File rules = new File(folder, new File(rulesFile.replace('\\', '/')).getName());
            if (!rules.isFile())
                throw new Exception("The import rules file " + rules + " does not exist");
            List<Element> ruleList = elements(parse(rules).getDocumentElement(), "ImportRule");
            if (ruleList.isEmpty())
                throw new Exception("The import rules file " + rules.getName() + " holds no import rule");

            for (String input : inputs)
            {
                Element root = parse(new File(input)).getDocumentElement();
                List<Element> documents = new ArrayList<>();
                if ("XMLMetaDocument".equals(root.getLocalName()))
                    documents.add(root);
                else if ("XMLMetaDocumentContainer".equals(root.getLocalName()))
                    documents.addAll(elements(root, "XMLMetaDocument"));
                else
                    throw new Exception("The sample " + input + " is no XML meta document");

                StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n");
                xml.append("<Simulation Input=\"").append(escape(new File(input).getName()))
                    .append("\" ImportDir=\"").append(escape(text(importDir, "Alias")))
                    .append("\" RulesFile=\"").append(escape(rules.getName())).append("\">\n");
                for (Element document : documents)
                {
                    Map<String, String> meta = new LinkedHashMap<>();
                    Element metadata = child(document, "Metadata");
                    if (metadata != null)
                    {
                        for (Element key : elements(metadata, "MetaKey"))
                            meta.putIfAbsent(key.getAttribute("Name"), key.getTextContent());
                    }
                    xml.append("  <Document DocFile=\"").append(escape(text(document, "DocFile"))).append("\">\n");
                    for (Element rule : ruleList)
                        simulate(rule, meta, xml);
                    xml.append("  </Document>\n");
                }
                xml.append("</Simulation>\n");

                String name = new File(input).getName();
                int dot = name.lastIndexOf('.');
                File result = new File(folder, (dot > 0 ? name.substring(0, dot) : name) + ".simulation.xml");
                Files.write(result.toPath(), xml.toString().getBytes(StandardCharsets.UTF_8));
            }
        }
        catch (Exception e)
        {
            System.err.println(e.getMessage() == null ? e.toString() : e.getMessage());
            System.exit(1);
        }
    }

    private static void simulate(Element rule, Map<String, String> meta, StringBuilder xml)
    {
        xml.append("    <ImportRule Name=\"").append(escape(text(rule, "DisplayName")))
            .append("\" Guid=\"").append(escape(text(rule, "Guid")))
            .append("\" DocType=\"").append(escape(text(rule, "DocType"))).append("\">\n");
        for (String part : new String[] { "ShortName", "XDate" })
        {
            String expression = text(rule, part);
            if (!expression.isEmpty())
                value(xml, "      <" + part, expression, meta).append("</").append(part).append(">\n");
        }
        Element mappings = child(rule, "MetaMappings");
        if (mappings != null)
        {
            for (Element mapping : elements(mappings, "MetaMapping"))
            {
                String condition = text(mapping, "Condition");
                if (!condition.trim().isEmpty())
                {
                    Boolean applies = condition(condition, meta);
                    if (applies == null)
                    {
                        xml.append("      <Field Name=\"").append(escape(text(mapping, "Destination")))
                            .append("\" Condition=\"").append(escape(condition)).append("\" Evaluated=\"false\" />\n");
                        continue;
                    }
                    if (!applies)
                        continue;
                }
                value(xml.append("      <Field Name=\"").append(escape(text(mapping, "Destination"))).append('"'), "", text(mapping, "Source"), meta)
                    .append("</Field>\n");
            }
        }
        xml.append("    </ImportRule>\n");
    }

    private static StringBuilder value(StringBuilder xml, String open, String expression, Map<String, String> meta)
    {
        String value = evaluate(expression, meta);
        xml.append(open);
        if (value == null)
            xml.append(" Evaluated=\"false\">").append(escape(fillIn(expression, meta)));
        else
            xml.append('>').append(escape(value));
        return xml;
    }

    /** Fields, string constants and + only; null for anything else. */
    static String evaluate(String expression, Map<String, String> meta)
    {
        StringBuilder result = new StringBuilder();
        int i = 0;
        boolean operand = true;
        String s = expression.trim();
        while (i < s.length())
        {
            char c = s.charAt(i);
            if (Character.isWhitespace(c))
            {
                i++;
                continue;
            }
            if (operand && c == '{')
            {
                int end = s.indexOf('}', i);
                if (end < 0)
                    return null;
                String v = meta.get(s.substring(i + 1, end));
                result.append(v == null ? "" : v);
                i = end + 1;
                operand = false;
            }
            else if (operand && c == '\'')
            {
                int j = i + 1;
                StringBuilder constant = new StringBuilder();
                while (true)
                {
                    if (j >= s.length())
                        return null;
                    if (s.charAt(j) == '\'')
                    {
                        if (j + 1 < s.length() && s.charAt(j + 1) == '\'')
                        {
                            constant.append('\'');
                            j += 2;
                            continue;
                        }
                        break;
                    }
                    constant.append(s.charAt(j++));
                }
                result.append(constant);
                i = j + 1;
                operand = false;
            }
            else if (!operand && c == '+')
            {
                i++;
                operand = true;
            }
            else
                return null;
        }
        return operand && s.length() > 0 ? null : result.toString();
    }

    /** "A = B" or "A <> B" of evaluable operands; null for anything else. */
    static Boolean condition(String condition, Map<String, String> meta)
    {
        for (String op : new String[] { "<>", "=" })
        {
            int at = condition.indexOf(op);
            if (at > 0)
            {
                String left = evaluate(condition.substring(0, at), meta);
                String right = evaluate(condition.substring(at + op.length()), meta);
                if (left == null || right == null)
                    return null;
                return op.equals("=") == left.equals(right);
            }
        }
        return null;
    }

    private static String fillIn(String expression, Map<String, String> meta)
    {
        StringBuilder b = new StringBuilder();
        int i = 0;
        while (i < expression.length())
        {
            int start = expression.indexOf('{', i);
            int end = start < 0 ? -1 : expression.indexOf('}', start);
            if (end < 0)
            {
                b.append(expression.substring(i));
                break;
            }
            String v = meta.get(expression.substring(start + 1, end));
            b.append(expression, i, start).append(v == null ? expression.substring(start, end + 1) : "'" + v + "'");
            i = end + 1;
        }
        return b.toString();
    }

    private static Document parse(File file) throws Exception
    {
        DocumentBuilderFactory factory = DocumentBuilderFactory.newInstance();
        factory.setNamespaceAware(true);
        return factory.newDocumentBuilder().parse(file);
    }

    private static Element child(Element parent, String name)
    {
        for (Node n = parent == null ? null : parent.getFirstChild(); n != null; n = n.getNextSibling())
        {
            if (n instanceof Element && name.equals(n.getLocalName()))
                return (Element)n;
        }
        return null;
    }

    private static List<Element> elements(Element parent, String name)
    {
        List<Element> result = new ArrayList<>();
        for (Node n = parent.getFirstChild(); n != null; n = n.getNextSibling())
        {
            if (n instanceof Element && (name == null || name.equals(n.getLocalName())))
                result.add((Element)n);
        }
        return result;
    }

    private static Element nth(Element parent, int index)
    {
        if (parent == null)
            return null;
        List<Element> all = elements(parent, null);
        return index < all.size() ? all.get(index) : null;
    }

    private static String text(Element parent, String name)
    {
        Element element = child(parent, name);
        return element == null ? "" : element.getTextContent();
    }

    private static String escape(String value)
    {
        return value.replace("&", "&amp;").replace("<", "&lt;").replace(">", "&gt;").replace("\"", "&quot;");
    }
}
