// Stand-in for the import service's meta file converter (belveza-ftp4elo.jar, main class
// belveza.ftp4elo.meta.MetaFileConverter), as the meta format page's test starts it:
//   /i INPUT /o OUTPUT /fmt FORMAT /workdir CONFIGFOLDER
// FORMAT is a meta format as the program writes it (XMLMetaDocumentFormat.SaveAs). The input is
// read as the program's own converter reads it (XMLMetaDocumentFormatConverter): an Xml format
// runs its XSL file (relative to the configuration folder), which yields the meta document; a
// PresetXml format reads each property's XPath (or its Attribute), an Inf format each Section and
// Name, a Json format each JSONPath ($.a.b[0]) into a meta key named by the property's Field.
// OUTPUT gets the meta document (<XMLMetaDocument><Metadata><MetaKey Name="..">value</MetaKey>...).
// Exit code 0 on success; 1 with the error as the first line of standard error.
package belveza.ftp4elo.meta;

import java.io.File;
import java.nio.charset.StandardCharsets;
import java.nio.file.Files;
import java.util.ArrayList;
import java.util.LinkedHashMap;
import java.util.List;
import java.util.Map;
import javax.xml.parsers.DocumentBuilderFactory;
import javax.xml.transform.TransformerFactory;
import javax.xml.transform.stream.StreamResult;
import javax.xml.transform.stream.StreamSource;
import javax.xml.xpath.XPathConstants;
import javax.xml.xpath.XPathFactory;
import org.w3c.dom.Document;
import org.w3c.dom.Element;
import org.w3c.dom.Node;
import org.w3c.dom.NodeList;

public final class MetaFileConverter
{
    public static void main(String[] args)
    {
        Map<String, String> options = new LinkedHashMap<>();
        for (int n = 0; n + 1 < args.length; n += 2)
            options.put(args[n].toLowerCase(), args[n + 1]);

        try
        {
            String input = require(options, "/i");
            String output = require(options, "/o");
            Element format = parse(new File(require(options, "/fmt"))).getDocumentElement();
            String workDir = options.getOrDefault("/workdir", ".");

            String type = text(format, "Type", "Xml");
            if (type.equals("Xml"))
            {
                String xsl = text(format, "XslFileName", "");
                File xslFile = new File(xsl);
                if (!xslFile.isAbsolute())
                    xslFile = new File(workDir, xsl);
                if (xsl.isEmpty() || !xslFile.isFile())
                    throw new Exception("The XSL file of meta format " + text(format, "Name", "") + " does not exist: " + xslFile);
                checkXPath(format, parse(new File(input)), input);
                TransformerFactory.newInstance().newTransformer(new StreamSource(xslFile))
                    .transform(new StreamSource(new File(input)), new StreamResult(new File(output)));
                return;
            }

            List<String[]> values = new ArrayList<>();
            switch (type)
            {
                case "PresetXml":
                    readXml(format, input, values);
                    break;
                case "Inf":
                    readIni(format, input, values);
                    break;
                case "Json":
                    readJson(format, input, values);
                    break;
                default:
                    throw new Exception("Unknown meta format type " + type);
            }

            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<XMLMetaDocument>\n  <Metadata>\n");
            for (String[] value : values)
                xml.append("    <MetaKey Name=\"").append(escape(value[0])).append("\" Type=\"String\">").append(escape(value[1])).append("</MetaKey>\n");
            xml.append("  </Metadata>\n  <Tables />\n</XMLMetaDocument>\n");
            Files.write(new File(output).toPath(), xml.toString().getBytes(StandardCharsets.UTF_8));
        }
        catch (Exception e)
        {
            System.err.println(e.getMessage() == null ? e.toString() : e.getMessage());
            System.exit(1);
        }
    }

    private static void readXml(Element format, String input, List<String[]> values) throws Exception
    {
        Document document = parse(new File(input));
        checkXPath(format, document, input);
        for (Element property : properties(format))
        {
            String xpath = text(property, "XPath", "");
            if (xpath.isEmpty())
                continue;
            Node node = (Node)XPathFactory.newInstance().newXPath().evaluate(xpath, document, XPathConstants.NODE);
            String value = null;
            if (node != null)
            {
                String attribute = text(property, "Attribute", "");
                if (attribute.isEmpty())
                    value = node.getTextContent();
                else if (node instanceof Element && ((Element)node).hasAttribute(attribute))
                    value = ((Element)node).getAttribute(attribute);
            }
            add(values, property, xpath, value, input);
        }
    }

    private static void readIni(Element format, String input, List<String[]> values) throws Exception
    {
        // Section and key names ignore case; the first of two equal keys counts. Keys before the
        // first section belong to the section "Global", as the INI editor lists them.
        Map<String, String> entries = new LinkedHashMap<>();
        String section = "Global";
        for (String raw : Files.readAllLines(new File(input).toPath(), StandardCharsets.UTF_8))
        {
            String line = raw.trim();
            if (line.isEmpty() || line.startsWith(";") || line.startsWith("#"))
                continue;
            if (line.startsWith("[") && line.endsWith("]"))
            {
                section = line.substring(1, line.length() - 1).trim();
                continue;
            }
            int separator = line.indexOf('=');
            if (separator <= 0)
                continue;
            entries.putIfAbsent((section + "\n" + line.substring(0, separator).trim()).toLowerCase(), line.substring(separator + 1).trim());
        }
        for (Element property : properties(format))
        {
            String name = text(property, "Name", "");
            if (name.isEmpty())
                continue;
            String sectionName = text(property, "Section", "");
            add(values, property, sectionName + "." + name, entries.get((sectionName + "\n" + name).toLowerCase()), input);
        }
    }

    private static void readJson(Element format, String input, List<String[]> values) throws Exception
    {
        Object root = new Json(new String(Files.readAllBytes(new File(input).toPath()), StandardCharsets.UTF_8)).value();
        for (Element property : properties(format))
        {
            String path = text(property, "XPath", "");
            if (path.isEmpty())
                continue;
            Object token = Json.select(root, path);
            add(values, property, path, token == null || token == Json.NULL ? null : Json.toText(token), input);
        }
    }

    private static void add(List<String[]> values, Element property, String source, String value, String input) throws Exception
    {
        String field = text(property, "Field", "");
        if (value == null)
        {
            if (text(property, "Required", "false").equals("true"))
                throw new Exception("The file " + input + " has no value for the required field " + field + " (" + source + ").");
            return;
        }
        if (field.isEmpty())
            field = text(property, "Name", "");
        if (!field.isEmpty())
            values.add(new String[] { field, value });
    }

    private static void checkXPath(Element format, Document document, String input) throws Exception
    {
        String check = text(format, "XPathCheck", "");
        if (!check.trim().isEmpty() && XPathFactory.newInstance().newXPath().evaluate(check, document, XPathConstants.NODE) == null)
            throw new Exception("The file " + input + " is not of meta format " + text(format, "Name", "") + " (" + check + " finds nothing).");
    }

    private static List<Element> properties(Element format)
    {
        List<Element> result = new ArrayList<>();
        Element properties = child(format, "Properties");
        if (properties != null)
        {
            for (Node n = properties.getFirstChild(); n != null; n = n.getNextSibling())
            {
                if (n instanceof Element)
                    result.add((Element)n);
            }
        }
        return result;
    }

    static Document parse(File file) throws Exception
    {
        DocumentBuilderFactory factory = DocumentBuilderFactory.newInstance();
        factory.setNamespaceAware(true);
        return factory.newDocumentBuilder().parse(file);
    }

    static Element child(Element parent, String name)
    {
        for (Node n = parent.getFirstChild(); n != null; n = n.getNextSibling())
        {
            if (n instanceof Element && name.equals(n.getLocalName()))
                return (Element)n;
        }
        return null;
    }

    static String text(Element parent, String name, String fallback)
    {
        Element element = child(parent, name);
        return element == null ? fallback : element.getTextContent();
    }

    private static String require(Map<String, String> options, String name) throws Exception
    {
        String value = options.get(name);
        if (value == null || value.isEmpty())
            throw new Exception("Missing argument " + name);
        return value;
    }

    static String escape(String value)
    {
        return value.replace("&", "&amp;").replace("<", "&lt;").replace(">", "&gt;").replace("\"", "&quot;");
    }

    /**
     * A plain JSON reader (objects become maps, arrays lists) and the JSONPath steps the meta
     * formats use: $, .name, ['name'], [index].
     */
    static final class Json
    {
        static final Object NULL = new Object();
        private final String s;
        private int p;

        Json(String s)
        {
            this.s = s;
        }

        Object value() throws Exception
        {
            skip();
            char c = s.charAt(p);
            if (c == '{')
            {
                Map<String, Object> map = new LinkedHashMap<>();
                p++;
                skip();
                if (s.charAt(p) == '}')
                {
                    p++;
                    return map;
                }
                while (true)
                {
                    skip();
                    String key = string();
                    skip();
                    expect(':');
                    map.put(key, value());
                    skip();
                    if (s.charAt(p++) == '}')
                        return map;
                }
            }
            if (c == '[')
            {
                List<Object> list = new ArrayList<>();
                p++;
                skip();
                if (s.charAt(p) == ']')
                {
                    p++;
                    return list;
                }
                while (true)
                {
                    list.add(value());
                    skip();
                    if (s.charAt(p++) == ']')
                        return list;
                }
            }
            if (c == '"')
                return string();
            int start = p;
            while (p < s.length() && ",}] \t\r\n".indexOf(s.charAt(p)) < 0)
                p++;
            String word = s.substring(start, p);
            if (word.equals("null"))
                return NULL;
            if (word.equals("true") || word.equals("false"))
                return Boolean.valueOf(word);
            return new java.math.BigDecimal(word);
        }

        private String string() throws Exception
        {
            expect('"');
            StringBuilder b = new StringBuilder();
            while (true)
            {
                char c = s.charAt(p++);
                if (c == '"')
                    return b.toString();
                if (c == '\\')
                {
                    char e = s.charAt(p++);
                    switch (e)
                    {
                        case 'n': b.append('\n'); break;
                        case 't': b.append('\t'); break;
                        case 'r': b.append('\r'); break;
                        case 'b': b.append('\b'); break;
                        case 'f': b.append('\f'); break;
                        case 'u': b.append((char)Integer.parseInt(s.substring(p, p + 4), 16)); p += 4; break;
                        default: b.append(e);
                    }
                }
                else
                    b.append(c);
            }
        }

        private void expect(char c) throws Exception
        {
            if (s.charAt(p++) != c)
                throw new Exception("JSON: '" + c + "' expected at " + (p - 1));
        }

        private void skip()
        {
            while (p < s.length() && Character.isWhitespace(s.charAt(p)))
                p++;
        }

        @SuppressWarnings("unchecked")
        static Object select(Object root, String path)
        {
            Object current = root;
            int i = path.startsWith("$") ? 1 : 0;
            while (current != null && i < path.length())
            {
                char c = path.charAt(i);
                if (c == '.')
                {
                    int end = i + 1;
                    while (end < path.length() && path.charAt(end) != '.' && path.charAt(end) != '[')
                        end++;
                    current = current instanceof Map ? ((Map<String, Object>)current).get(path.substring(i + 1, end)) : null;
                    i = end;
                }
                else if (c == '[')
                {
                    int end = path.indexOf(']', i);
                    String key = path.substring(i + 1, end).trim();
                    if (key.startsWith("'") || key.startsWith("\""))
                        current = current instanceof Map ? ((Map<String, Object>)current).get(key.substring(1, key.length() - 1)) : null;
                    else
                    {
                        int index = Integer.parseInt(key);
                        current = current instanceof List && index < ((List<Object>)current).size() ? ((List<Object>)current).get(index) : null;
                    }
                    i = end + 1;
                }
                else
                {
                    // A path without "$." starts with a name.
                    int end = i;
                    while (end < path.length() && path.charAt(end) != '.' && path.charAt(end) != '[')
                        end++;
                    current = current instanceof Map ? ((Map<String, Object>)current).get(path.substring(i, end)) : null;
                    i = end;
                }
            }
            return current;
        }

        @SuppressWarnings("unchecked")
        static String toText(Object token)
        {
            if (token instanceof String)
                return (String)token;
            if (token instanceof java.math.BigDecimal)
                return ((java.math.BigDecimal)token).toPlainString();
            if (token instanceof Map)
            {
                StringBuilder b = new StringBuilder("{");
                for (Map.Entry<String, Object> e : ((Map<String, Object>)token).entrySet())
                {
                    if (b.length() > 1)
                        b.append(',');
                    b.append('"').append(e.getKey().replace("\"", "\\\"")).append("\":").append(quoted(e.getValue()));
                }
                return b.append('}').toString();
            }
            if (token instanceof List)
            {
                StringBuilder b = new StringBuilder("[");
                for (Object o : (List<Object>)token)
                {
                    if (b.length() > 1)
                        b.append(',');
                    b.append(quoted(o));
                }
                return b.append(']').toString();
            }
            return token == NULL ? "null" : String.valueOf(token);
        }

        private static String quoted(Object o)
        {
            return o instanceof String ? "\"" + ((String)o).replace("\\", "\\\\").replace("\"", "\\\"") + "\"" : toText(o);
        }
    }
}
