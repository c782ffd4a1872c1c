// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Source): parses a source description, the subset of
// MvvmCross's "Tibet" syntax the app uses: property paths (A.B, A[0], A['key'], "." or nothing for the data
// context itself), 'text' and "text" literals, numbers, true/false/null, "+" and converter calls Name(value, 'parameter').
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MvvmCross.Binding.Bindings.Source
{
    /// <summary>
    /// MvvmCross's Tibet parser also reads operators such as -, *, / and comparisons. This stub
    /// reads only "+". Where another operator follows a term, parsing here ends in a
    /// FormatException.
    /// </summary>
    internal sealed class MvxSourceExpressionParser
    {
        private readonly string _text;
        private int _position;

        private MvxSourceExpressionParser(string text)
        {
            _text = text;
        }

        private bool AtEnd => _position >= _text.Length;

        private char Current => AtEnd ? '\0' : _text[_position];

        public static MvxSourceNode Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text) || text.Trim() == ".")
            {
                return new MvxPathSourceNode(new MvxPathStep[0]);
            }

            var parser = new MvxSourceExpressionParser(text);
            var node = parser.ParseExpression();
            parser.SkipWhitespace();
            if (!parser.AtEnd)
            {
                throw parser.Error("unexpected '" + parser.Current + "'");
            }

            return node;
        }

        // Splits at the separator where it is outside quotes, parentheses and brackets.
        public static List<string> SplitTopLevel(string text, char separator)
        {
            var parts = new List<string>();
            var depth = 0;
            var quote = '\0';
            var start = 0;
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (quote != '\0')
                {
                    if (c == '\\')
                    {
                        i++;
                    }
                    else if (c == quote)
                    {
                        quote = '\0';
                    }
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == '(' || c == '[')
                {
                    depth++;
                }
                else if (c == ')' || c == ']')
                {
                    depth--;
                }
                else if (c == separator && depth == 0)
                {
                    parts.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }

            parts.Add(text.Substring(start));
            return parts;
        }

        // A value written in binding text: quoted text, true/false/null, a number, or else the text as it is.
        public static object ParseLiteral(string text)
        {
            var trimmed = text.Trim();
            if (trimmed.Length >= 2 && (trimmed[0] == '\'' || trimmed[0] == '"') && trimmed[trimmed.Length - 1] == trimmed[0])
            {
                return new MvxSourceExpressionParser(trimmed).ReadQuoted();
            }

            switch (trimmed)
            {
                case "true":
                case "True":
                    return true;
                case "false":
                case "False":
                    return false;
                case "null":
                    return null;
            }

            long integer;
            if (long.TryParse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer))
            {
                return integer;
            }

            double real;
            if (double.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
            {
                return real;
            }

            return trimmed;
        }

        private MvxSourceNode ParseExpression()
        {
            var node = ParseTerm();
            SkipWhitespace();
            while (Current == '+')
            {
                _position++;
                node = new MvxAddSourceNode(node, ParseTerm());
                SkipWhitespace();
            }

            return node;
        }

        private MvxSourceNode ParseTerm()
        {
            SkipWhitespace();
            var c = Current;
            if (c == '\'' || c == '"')
            {
                return new MvxLiteralSourceNode(ReadQuoted());
            }

            if (char.IsDigit(c) || (c == '-' && _position + 1 < _text.Length && char.IsDigit(_text[_position + 1])))
            {
                return new MvxLiteralSourceNode(ReadNumber());
            }

            if (c == '(')
            {
                _position++;
                var inner = ParseExpression();
                Expect(')');
                return inner;
            }

            if (c == '.')
            {
                _position++;
                return new MvxPathSourceNode(new MvxPathStep[0]);
            }

            if (c == '[')
            {
                return ParsePath(new List<MvxPathStep>());
            }

            if (!IsIdentifierStart(c))
            {
                throw Error(AtEnd ? "unexpected end" : "unexpected '" + c + "'");
            }

            var name = ReadIdentifier();
            SkipWhitespace();
            if (Current == '(')
            {
                _position++;
                var arguments = new List<MvxSourceNode>();
                SkipWhitespace();
                if (Current != ')')
                {
                    arguments.Add(ParseExpression());
                    while (Current == ',')
                    {
                        _position++;
                        arguments.Add(ParseExpression());
                    }
                }

                Expect(')');
                return new MvxConverterCallSourceNode(name, arguments.ToArray());
            }

            switch (name)
            {
                case "true":
                    return new MvxLiteralSourceNode(true);
                case "false":
                    return new MvxLiteralSourceNode(false);
                case "null":
                    return new MvxLiteralSourceNode(null);
            }

            return ParsePath(new List<MvxPathStep> { MvxPathStep.Property(name) });
        }

        private MvxSourceNode ParsePath(List<MvxPathStep> steps)
        {
            while (true)
            {
                if (Current == '.' && _position + 1 < _text.Length && IsIdentifierStart(_text[_position + 1]))
                {
                    _position++;
                    steps.Add(MvxPathStep.Property(ReadIdentifier()));
                }
                else if (Current == '[')
                {
                    _position++;
                    SkipWhitespace();
                    string index;
                    if (Current == '\'' || Current == '"')
                    {
                        index = ReadQuoted();
                    }
                    else
                    {
                        var start = _position;
                        while (!AtEnd && Current != ']')
                        {
                            _position++;
                        }

                        index = _text.Substring(start, _position - start).Trim();
                    }

                    Expect(']');
                    steps.Add(MvxPathStep.Indexer(index));
                }
                else
                {
                    return new MvxPathSourceNode(steps);
                }
            }
        }

        private string ReadQuoted()
        {
            var quote = Current;
            _position++;
            var builder = new StringBuilder();
            while (!AtEnd && Current != quote)
            {
                if (Current == '\\' && _position + 1 < _text.Length)
                {
                    _position++;
                    switch (Current)
                    {
                        case 'n':
                            builder.Append('\n');
                            break;
                        case 't':
                            builder.Append('\t');
                            break;
                        default:
                            builder.Append(Current);
                            break;
                    }
                }
                else
                {
                    builder.Append(Current);
                }

                _position++;
            }

            Expect(quote);
            return builder.ToString();
        }

        private object ReadNumber()
        {
            var start = _position;
            _position++;
            while (!AtEnd && (char.IsDigit(Current) || Current == '.' || Current == 'e' || Current == 'E'))
            {
                _position++;
            }

            var text = _text.Substring(start, _position - start);
            long integer;
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer))
            {
                return integer;
            }

            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private string ReadIdentifier()
        {
            var start = _position;
            while (!AtEnd && (char.IsLetterOrDigit(Current) || Current == '_'))
            {
                _position++;
            }

            return _text.Substring(start, _position - start);
        }

        private static bool IsIdentifierStart(char c)
        {
            return char.IsLetter(c) || c == '_';
        }

        private void SkipWhitespace()
        {
            while (!AtEnd && char.IsWhiteSpace(Current))
            {
                _position++;
            }
        }

        private void Expect(char c)
        {
            SkipWhitespace();
            if (Current != c)
            {
                throw Error("'" + c + "' expected");
            }

            _position++;
        }

        private FormatException Error(string problem)
        {
            return new FormatException("Binding source '" + _text + "': " + problem + " at position " + _position);
        }
    }
}
