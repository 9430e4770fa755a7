/*
 * Builds the parser's transition tables. Each table maps the kind of the next token to the
 * ParseComplex handler that consumes it, and StateTable picks a table from a combination of
 * ParseResult flags joined with bitwise OR. Lookup matches only the exact combination, so a state
 * that carries one extra bit, such as FIRST_WORD or FIRSTED, needs its own row. Many rows point at
 * the same shared table instance. The field, annotation, highlight, note, community and number
 * rows also use small inline tables for their name and separator steps. All tables are static
 * field initializers, built once before the class is first used.
 */
using RALROZA.Utility.Enums;
using System.Collections.Generic;

namespace RALROZA.Search.Implementation;

internal static partial class SimpleParser
{
	/// <summary>
	/// Table used once a plain term has been consumed. Whitespace kinds and RESERVED are skipped
	/// through ParseSpace, the three binary kinds (BINARY, PROX_BINARY, BINARY_AND_UNARY) all go to
	/// ParseBinary, and UNARY, LBRACE, RPAREN and PHRASE each get their own handler. No term-like
	/// kind (TERM, WORD, NUMERIC, QUOTE, COMMA, MINUS or the UNARY_ forms) has a key, and neither
	/// do COLON, RBRACE or PERIOD. StateTable reuses this one instance for several keys, including
	/// the PARENNED_ENDED and SUCCESSFULL_TERM | PHRASE_PARENNED_ENDED states, so an edit here
	/// changes all of them at once.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> SuccessfullTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				// No word should follow a term without a binary operator
				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.BINARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseUnary)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseRParen)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)}
			};
	/// <summary>
	/// Table for the point right after a binary operator, where an operand is expected. Every
	/// term-like kind, including COMMA, MINUS, QUOTE and the four UNARY_ forms, goes to ParseTerm.
	/// COLON goes to ParseCMD, which is used only by this table, PostBinaryOperatorTemp and
	/// PostUnaryOperator. There is no BINARY, PROX_BINARY, RPAREN or RBRACE key, so two binary
	/// operators in a row, or a closing bracket straight after an operator, have no entry here.
	/// StateTable maps only the bare PARENNED state to this instance; the POST_BINARY states use
	/// PostBinaryOperatorTemp.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PostBinaryOperator = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseCMD)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.TERM, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseUnary)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseTerm)}
			};
	/// <summary>
	/// Holds the same keys mapped to the same handlers as PostBinaryOperator, in the same order,
	/// but as a separate Dictionary instance. StateTable routes POST_BINARY, POST_BINARY |
	/// FIELD_TERM_ENDED and the PHRASE_PARENNED combinations here, so an edit to one of the two
	/// tables does not reach the states served by the other. Example: the state POST_BINARY selects
	/// this table, a following WORD is handed to ParseTerm, a COLON to ParseCMD, and a second
	/// BINARY finds no key. Keep the two tables in step when a state change should reach every
	/// post-operator position.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PostBinaryOperatorTemp = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseCMD)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.TERM, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseUnary)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseTerm)}
			};
	/// <summary>
	/// Table for the point after a unary operator. It matches PostBinaryOperator key for key except
	/// that UNARY itself has no entry, so a second unary operator directly after the first finds no
	/// handler, while whitespace kinds and RESERVED in between are still passed to ParseSpace.
	/// Term-like kinds and the UNARY_ forms go to ParseTerm, PHRASE to ParsePhrase, LBRACE to
	/// ParseLParen and COLON to ParseCMD. No binary kind, RPAREN or RBRACE has a key. StateTable
	/// uses it only for the plain UNARY state; the field-style groups have their own post-unary
	/// tables such as PostUnaryFieldTerm.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PostUnaryOperator = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.TERM, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseCMD)},
				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseTerm)}
			};
	/// <summary>
	/// Table for the second part of a number-qualified expression once FIRSTED is set, chosen for
	/// SUCCESSFULL_TERM (with or without FIRST_WORD), PARENNED_ENDED and POST_BINARY combined with
	/// FIRSTED | TERM_OPERATOR | NUMBER. Term-like kinds and the UNARY_ forms go to ParseProxTerm,
	/// PROX_BINARY to ParseProxBinary and RBRACE to ParseRBrace. A SPACE token goes to
	/// ParseContextlessWhitespace, while every other kind, including the CONTEXTLESS_WHITESPACE
	/// token itself, BINARY, UNARY, PHRASE, RPAREN and RESERVED, goes to ParseVirtualWhitespace. It
	/// has a key for every TOKENTYPE value named anywhere in this file, so no token kind lacks a
	/// handler in this state.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> ProxFieldingTwo = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.SPACE, new ParseComplex(ParseContextlessWhitespace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseProxBinary)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PERIOD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SINGLE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SPACE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.TERM, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseProxTerm)}
			};
	/// <summary>
	/// Variant of ProxFieldingTwo chosen when FIRSTED is not set: SUCCESSFULL_TERM (with or without
	/// FIRST_WORD), PARENNED_ENDED or POST_BINARY combined with TERM_OPERATOR | NUMBER. The keys
	/// and the SPACE, PROX_BINARY, RBRACE and whitespace handlers are the same, but term-like kinds
	/// and the UNARY_ forms go to the general ParseTerm instead of ParseProxTerm. Example: state
	/// SUCCESSFULL_TERM | TERM_OPERATOR | NUMBER followed by WORD calls ParseTerm, whereas adding
	/// FIRSTED to the same state selects ProxFieldingTwo and calls ParseProxTerm. Like the other
	/// Prox tables, it leaves no token kind named in this file without a key.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> ProxFieldingTwoLight = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.SPACE, new ParseComplex(ParseContextlessWhitespace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseProxBinary)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PERIOD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SINGLE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SPACE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.TERM, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseTerm)}
			};

	/// <summary>
	/// Table StateTable selects for PARENNED | TERM_OPERATOR | NUMBER, the entry point of the
	/// number-qualified part. It differs from ProxFieldingTwo in one key: PROX_BINARY goes to
	/// ParseVirtualWhitespace instead of ParseProxBinary, so at this point a proximity operator is
	/// routed like the other non-term tokens. Term-like kinds and the UNARY_ forms use
	/// ParseProxTerm, SPACE uses ParseContextlessWhitespace, RBRACE uses ParseRBrace, and every
	/// other kind falls through to ParseVirtualWhitespace. Like the other Prox tables, it has a key
	/// for every token kind named in this file.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> ProxFieldingTwoStart = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.SPACE, new ParseComplex(ParseContextlessWhitespace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PERIOD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SINGLE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SPACE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.TERM, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseProxTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseProxTerm)}
			};
	
	/// <summary>
	/// Table for the opening of a phrase, selected by PARENNED | PHRASED and by PARENNED | PHRASED
	/// | TERM_OPERATOR combined with FIELD_TERM, POST_BINARY_ANNOTATION, POST_BINARY_HIGHLIGHT or
	/// POST_BINARY_NOTE. Term-like kinds plus UNARY_SPECIAL_SINGLE and UNARY_NUMERIC go to
	/// ParsePhraseTerm. UNARY_WORD and UNARY_TERM go to ParseVirtualWhitespace, together with the
	/// operators, brackets and whitespace kinds. Unlike in the Prox tables, SPACE is also sent to
	/// ParseVirtualWhitespace, and RBRACE does not reach ParseRBrace. PHRASE has no key, so a
	/// phrase token straight after the opening finds no entry here.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PhraseFieldingTwoStart = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.SPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PERIOD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SINGLE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SPACE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.TERM, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParsePhraseTerm)}
			};
	/// <summary>
	/// Copy of PhraseFieldingTwoStart, key for key, with only the term handler swapped: every kind
	/// that goes to ParsePhraseTerm there goes to ParseCommunityPhraseTerm here. StateTable selects
	/// it only for PARENNED | PHRASED | TERM_OPERATOR | POST_BINARY_COMMUNITY, so the community
	/// group is the one group whose phrase words are read by the community handler. UNARY_WORD and
	/// UNARY_TERM still go to ParseVirtualWhitespace, and again there is no PHRASE key. Changing
	/// the routing in one start table but not the other makes the community group diverge from the
	/// field, annotation, highlight and note groups.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PhraseFieldingTwoStartCommunity = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.SPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PERIOD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SINGLE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SPACE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.TERM, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseCommunityPhraseTerm)}
			};

	/// <summary>
	/// Table for the middle of a phrase when FIRSTED is not set. It is selected for
	/// SUCCESSFULL_TERM (with or without FIRST_WORD) or PARENNED_ENDED combined with PHRASED, at
	/// top level and with TERM_OPERATOR in the field, annotation, highlight and note groups. It
	/// equals PhraseFieldingTwo plus one key: PHRASE goes to ParsePhraseEnd. Example: state
	/// SUCCESSFULL_TERM | PHRASED followed by a PHRASE token ends the phrase through
	/// ParsePhraseEnd. With FIRSTED also set, the row points at PhraseFieldingTwo, which has no
	/// PHRASE key. UNARY_WORD and UNARY_TERM go to ParseVirtualWhitespace here as well.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PhraseFieldingTwoLight = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.SPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhraseEnd)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PERIOD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SINGLE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SPACE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.TERM, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParsePhraseTerm)}
			};
	/// <summary>
	/// Community counterpart of PhraseFieldingTwoLight. It has the same keys, PHRASE still ends the
	/// phrase through the shared ParsePhraseEnd, and the kinds sent to ParsePhraseTerm there are
	/// sent to ParseCommunityPhraseTerm here. StateTable uses it for the three non-FIRSTED phrase
	/// rows of the POST_BINARY_COMMUNITY group, so only the handling of words inside the phrase
	/// differs from the other groups. Every non-term kind goes to ParseVirtualWhitespace, including
	/// SPACE, RBRACE, RPAREN, the binary kinds, the whitespace kinds, UNARY_WORD and UNARY_TERM.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PhraseFieldingTwoLightCommunity = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.SPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhraseEnd)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PERIOD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SINGLE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SPACE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.TERM, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseCommunityPhraseTerm)}
			};
	/// <summary>
	/// Table for the middle of a phrase once FIRSTED is set. It is selected for SUCCESSFULL_TERM
	/// (with or without FIRST_WORD) or PARENNED_ENDED combined with PHRASED | FIRSTED, at top level
	/// and in the field, annotation, highlight and note groups. Its keys and handlers match
	/// PhraseFieldingTwoStart exactly, so it has no PHRASE key: a PHRASE token in a FIRSTED state
	/// finds no entry, whereas the same state without FIRSTED reaches ParsePhraseEnd through
	/// PhraseFieldingTwoLight. Term-like kinds, UNARY_SPECIAL_SINGLE and UNARY_NUMERIC go to
	/// ParsePhraseTerm; every other listed kind goes to ParseVirtualWhitespace.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PhraseFieldingTwo = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.SPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PERIOD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SINGLE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SPACE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.TERM, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParsePhraseTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParsePhraseTerm)}
			};
	/// <summary>
	/// Community counterpart of PhraseFieldingTwo, used for the three FIRSTED phrase rows of the
	/// POST_BINARY_COMMUNITY group. It has the same keys, again without PHRASE. It sends term-like
	/// kinds, UNARY_SPECIAL_SINGLE and UNARY_NUMERIC to ParseCommunityPhraseTerm instead of
	/// ParsePhraseTerm. Everything else, including UNARY_WORD, UNARY_TERM, SPACE and RBRACE, goes
	/// to ParseVirtualWhitespace. It is a separate instance from PhraseFieldingTwoStartCommunity
	/// even though the two hold identical entries, so the opening and the middle of a community
	/// phrase can be changed independently.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PhraseFieldingTwoCommunity = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.SPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.PERIOD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SINGLE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.SPACE_TERMINATOR, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseVirtualWhitespace)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.TERM, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseCommunityPhraseTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseCommunityPhraseTerm)}
			};
	/// <summary>
	/// Operand-position table for field-term expressions. It is selected by PARENNED, POST_BINARY
	/// and the post-binary PHRASE_PARENNED and FIELD_TERM_ENDED combinations together with
	/// TERM_OPERATOR | FIELD_TERM. Term-like kinds and the UNARY_ forms all go to ParseFieldTerm
	/// instead of ParseTerm. COLON goes to ParseSpace, not to ParseCMD as in PostBinaryOperator.
	/// BINARY, PROX_BINARY, RBRACE and RPAREN have no key, so an operator or closing bracket in
	/// this position has no entry. Example: POST_BINARY | TERM_OPERATOR | FIELD_TERM followed by
	/// NUMERIC calls ParseFieldTerm.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PostBinaryFieldTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.TERM, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseFieldTerm)},

				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseFieldTerm)},

				{ TOKENTYPE.UNARY, new ParseComplex(ParseUnary)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)}
			};
	/// <summary>
	/// Post-unary version of PostBinaryFieldTerm, selected only by UNARY | TERM_OPERATOR |
	/// FIELD_TERM. It has the same keys and handlers minus UNARY, so a second unary operator
	/// directly after one in a field-term expression finds no entry. Whitespace kinds and RESERVED
	/// between the two operators still go to ParseSpace. Term-like kinds and the UNARY_ forms go to
	/// ParseFieldTerm, PHRASE to ParsePhrase, LBRACE to ParseLParen and COLON to ParseSpace. The
	/// annotation, highlight, note and community groups follow the same pattern in their own
	/// PostUnary tables.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PostUnaryFieldTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.TERM, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseFieldTerm)},

				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseFieldTerm)},
				
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)}
			};
	/// <summary>
	/// Table used after a field term has been consumed. It is selected for SUCCESSFULL_TERM (with
	/// or without FIRST_WORD), PARENNED_ENDED and the success-side PHRASE_PARENNED_ENDED and
	/// FIELD_TERM_ENDED combinations with TERM_OPERATOR | FIELD_TERM. Unlike SuccessfullTerm, it
	/// accepts another term-like kind directly and passes it to ParseFieldTerm, so consecutive
	/// words are each handed to the field handler. It holds every key of SuccessfullTerm with the
	/// same handler, plus RBRACE to ParseRBrace and COLON to ParseSpace. Example: SUCCESSFULL_TERM
	/// | TERM_OPERATOR | FIELD_TERM followed by WORD calls ParseFieldTerm, whereas the bare
	/// SUCCESSFULL_TERM state has no WORD key.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> SuccesfullFieldTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.TERM, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseFieldTerm)},

				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseFieldTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseFieldTerm)},

				{ TOKENTYPE.BINARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseUnary)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseRParen)}
			};

	/// <summary>
	/// Operand-position table for the note group. It is selected by PARENNED, POST_BINARY and the
	/// post-binary PHRASE_PARENNED and FIELD_TERM_ENDED combinations with TERM_OPERATOR |
	/// POST_BINARY_NOTE. TERM, WORD, SPECIAL_SINGLE, COMMA, MINUS, NUMERIC and the UNARY_ forms go
	/// to ParseNoteTerm, but QUOTE goes to ParseFieldTerm. The three note tables are the only ones
	/// where QUOTE uses a different handler from the other term-like kinds. COLON goes to
	/// ParseSpace, UNARY to ParseUnary, LBRACE to ParseLParen and PHRASE to ParsePhrase. There is
	/// no binary-operator, RBRACE or RPAREN key.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PostBinaryNoteTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				// if we get a term, parse it as a note term
				{ TOKENTYPE.TERM, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseNoteTerm)},
				// If we get _anything_ else that indicates that the field was left without a term
				// This means simply ending it, just as a field term, the parser can discriminate
				// the remaining characters.
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseFieldTerm)},

				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseNoteTerm)},

				{ TOKENTYPE.UNARY, new ParseComplex(ParseUnary)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)}
			};
	/// <summary>
	/// Operand-position table for the community group. It is used by the PARENNED, POST_BINARY and
	/// post-binary PHRASE_PARENNED and FIELD_TERM_ENDED rows with TERM_OPERATOR |
	/// POST_BINARY_COMMUNITY. Every term-like kind, QUOTE included, and every UNARY_ form goes to
	/// ParseCommunityTerm; compare PostBinaryNoteTerm, where QUOTE goes to ParseFieldTerm.
	/// Whitespace kinds, SPACE, RESERVED and COLON go to ParseSpace, UNARY to ParseUnary, LBRACE to
	/// ParseLParen and PHRASE to ParsePhrase. The phrase rows of this group point at the community
	/// phrase tables, so words inside a phrase go to ParseCommunityPhraseTerm and not to this
	/// table.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PostBinaryCommunityTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				// if we get a term, parse it as a community term
				{ TOKENTYPE.TERM, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseCommunityTerm)},

				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseCommunityTerm)},

				{ TOKENTYPE.UNARY, new ParseComplex(ParseUnary)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)}
			};

	/// <summary>
	/// Post-unary table of the note group, selected only by UNARY | TERM_OPERATOR |
	/// POST_BINARY_NOTE. It has the keys of PostBinaryNoteTerm minus UNARY, so two unary operators
	/// in a row find no entry here. QUOTE still goes to ParseFieldTerm, while the other term-like
	/// kinds and the UNARY_ forms go to ParseNoteTerm. Whitespace kinds, RESERVED and COLON go to
	/// ParseSpace, LBRACE to ParseLParen and PHRASE to ParsePhrase. No binary-operator, RBRACE or
	/// RPAREN key is present, matching the other operand-position tables.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PostUnaryNoteTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				// if we get a term, parse it as a note term
				{ TOKENTYPE.TERM, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseNoteTerm)},
				// If we get _anything_ else that indicates that the field was left without a term
				// This means simply ending it, just as a field term, the parser can discriminate
				// the remaining characters.
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseFieldTerm)},

				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseNoteTerm)},

				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)}
			};
	/// <summary>
	/// Table used after a note term has been consumed. It is selected by the SUCCESSFULL_TERM (with
	/// or without FIRST_WORD), PARENNED_ENDED and success-side PHRASE_PARENNED_ENDED and
	/// FIELD_TERM_ENDED rows with TERM_OPERATOR | POST_BINARY_NOTE. A further term-like kind goes
	/// straight to ParseNoteTerm, and QUOTE again goes to ParseFieldTerm. The three binary kinds go
	/// to ParseBinary, UNARY to ParseUnary, RBRACE to ParseRBrace, RPAREN to ParseRParen, LBRACE to
	/// ParseLParen and PHRASE to ParsePhrase, matching SuccesfullFieldTerm apart from the term
	/// handler. Example: SUCCESSFULL_TERM | TERM_OPERATOR | POST_BINARY_NOTE followed by MINUS
	/// calls ParseNoteTerm.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> SuccesfullNoteTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.TERM, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseNoteTerm)},
				// If we get _anything_ else that indicates that the field was left without a term
				// This means simply ending it, just as a field term, the parser can discriminate
				// the remaining characters.
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseFieldTerm)},

				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseNoteTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseNoteTerm)},

				{ TOKENTYPE.BINARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseUnary)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseRParen)}
			};
	/// <summary>
	/// Success-side table for the community group. It is chosen by the SUCCESSFULL_TERM,
	/// PARENNED_ENDED, PHRASE_PARENNED_ENDED and FIELD_TERM_ENDED success rows with TERM_OPERATOR |
	/// POST_BINARY_COMMUNITY. Its keys and non-term handlers match SuccesfullNoteTerm, but all
	/// term-like kinds, QUOTE included, and the UNARY_ forms go to ParseCommunityTerm. The binary
	/// kinds are passed to ParseBinary and RBRACE to ParseRBrace, the same handlers the other
	/// groups use after a term. COLON is skipped through ParseSpace, not sent to ParseCMD as it
	/// would be in PostBinaryOperator.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> SuccessfulCommunityTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.TERM, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseCommunityTerm)},

				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseCommunityTerm)},

				{ TOKENTYPE.BINARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseUnary)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseRParen)}
			};
	/// <summary>
	/// Operand-position table for the annotation group. It is selected by the PARENNED, POST_BINARY
	/// and post-binary PHRASE_PARENNED and FIELD_TERM_ENDED rows with TERM_OPERATOR |
	/// POST_BINARY_ANNOTATION. Term-like kinds, QUOTE included, and the UNARY_ forms go to
	/// ParseAnnotationTerm. Whitespace kinds, SPACE, RESERVED and COLON go to ParseSpace, UNARY to
	/// ParseUnary, PHRASE to ParsePhrase and LBRACE to ParseLParen. The binary kinds, RBRACE and
	/// RPAREN have no key, so an operator directly after an operator in this group finds no entry.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PostBinaryAnnotationTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				// if we get a term, parse it as an annotation term
				{ TOKENTYPE.TERM, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseAnnotationTerm)},

				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseAnnotationTerm)},

				{ TOKENTYPE.UNARY, new ParseComplex(ParseUnary)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)}
			};

	/// <summary>
	/// Post-unary table of the annotation group, used only by UNARY | TERM_OPERATOR |
	/// POST_BINARY_ANNOTATION. It equals PostBinaryAnnotationTerm minus the UNARY key, so a second
	/// unary operator has no entry, and it keeps QUOTE mapped to ParseAnnotationTerm. LBRACE still
	/// goes to ParseLParen and PHRASE to ParsePhrase. Once a phrase starts, the annotation rows of
	/// StateTable switch to the shared PhraseFieldingTwo tables, which call ParsePhraseTerm rather
	/// than ParseAnnotationTerm.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PostUnaryAnnotationTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				// if we get a term, parse it as an annotation term
				{ TOKENTYPE.TERM, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseAnnotationTerm)},

				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseAnnotationTerm)},

				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)}
			};
	/// <summary>
	/// Success-side table of the annotation group. It is selected by the SUCCESSFULL_TERM,
	/// PARENNED_ENDED, PHRASE_PARENNED_ENDED and FIELD_TERM_ENDED success rows with TERM_OPERATOR |
	/// POST_BINARY_ANNOTATION. TERM, WORD, SPECIAL_SINGLE, COMMA, MINUS, NUMERIC and the UNARY_
	/// forms go to ParseAnnotationTerm. QUOTE has no key here, unlike the two other annotation
	/// tables and the success tables of the field, highlight, note and community groups, so
	/// SUCCESSFULL_TERM | TERM_OPERATOR | POST_BINARY_ANNOTATION followed by QUOTE finds no entry.
	/// The binary kinds, UNARY, RBRACE, LBRACE, RPAREN, PHRASE and COLON are handled as in
	/// SuccesfullFieldTerm.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> SuccesfullAnnotationTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.TERM, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseAnnotationTerm)},

				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseAnnotationTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseAnnotationTerm)},

				{ TOKENTYPE.BINARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseUnary)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseRParen)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)}
			};
	/// <summary>
	/// Operand-position table for the highlight group. It is selected by the PARENNED, POST_BINARY
	/// and post-binary PHRASE_PARENNED and FIELD_TERM_ENDED rows with TERM_OPERATOR |
	/// POST_BINARY_HIGHLIGHT. Term-like kinds, QUOTE included, and the UNARY_ forms go to
	/// ParseHighlightTerm. Whitespace kinds, RESERVED and COLON go to ParseSpace, and UNARY, LBRACE
	/// and PHRASE go to ParseUnary, ParseLParen and ParsePhrase. The trailing comma after the last
	/// entry is allowed by C# collection initializers and adds no entry. No binary-operator or
	/// closing-bracket key exists.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PostBinaryHighlightTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				// if we get a term, parse it as a highlight term
				{ TOKENTYPE.TERM, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseHighlightTerm)},

				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseHighlightTerm)},

				{ TOKENTYPE.UNARY, new ParseComplex(ParseUnary)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)},
			};
	/// <summary>
	/// Post-unary table of the community group, used only by UNARY | TERM_OPERATOR |
	/// POST_BINARY_COMMUNITY. It has the keys of PostBinaryCommunityTerm without UNARY, so a
	/// repeated unary operator finds no entry. All term-like kinds, QUOTE included, and the UNARY_
	/// forms go to ParseCommunityTerm. Whitespace kinds, RESERVED and COLON go to ParseSpace, while
	/// LBRACE and PHRASE keep their general handlers. Like every table here, it must stay above
	/// StateTable: static field initializers in one file run in textual order, and a table declared
	/// below would still be null when StateTable adds it.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PostUnaryCommunityTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				// if we get a term, parse it as a community term
				{ TOKENTYPE.TERM, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseCommunityTerm)},

				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseCommunityTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseCommunityTerm)},

				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)},
			};
	/// <summary>
	/// Post-unary table of the highlight group, used only by UNARY | TERM_OPERATOR |
	/// POST_BINARY_HIGHLIGHT. It matches PostBinaryHighlightTerm except that UNARY has no key.
	/// Term-like kinds and the UNARY_ forms go to ParseHighlightTerm, so after a unary operator in
	/// a highlight expression the operand is still read by the highlight handler, not by the
	/// general ParseTerm used in PostUnaryOperator. Example: UNARY | TERM_OPERATOR |
	/// POST_BINARY_HIGHLIGHT followed by UNARY_WORD calls ParseHighlightTerm, and a second UNARY
	/// finds no entry.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> PostUnaryHighlightTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				// if we get a term, parse it as a highlight term
				{ TOKENTYPE.TERM, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseHighlightTerm)},

				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseHighlightTerm)},

				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)},
			};
	/// <summary>
	/// Success-side table of the highlight group. It is selected by the SUCCESSFULL_TERM (with or
	/// without FIRST_WORD), PARENNED_ENDED, PHRASE_PARENNED_ENDED and FIELD_TERM_ENDED success rows
	/// with TERM_OPERATOR | POST_BINARY_HIGHLIGHT. Every term-like kind, QUOTE included, and the
	/// UNARY_ forms go to ParseHighlightTerm, so consecutive words are each handled as highlight
	/// terms. BINARY, PROX_BINARY and BINARY_AND_UNARY go to ParseBinary, RBRACE to ParseRBrace and
	/// RPAREN to ParseRParen. UNARY, LBRACE and PHRASE use their general handlers, and COLON is
	/// skipped through ParseSpace.
	/// </summary>
	internal static Dictionary<TOKENTYPE, ParseComplex> SuccesfullHighlightTerm = new Dictionary<TOKENTYPE, ParseComplex>
			{
				{ TOKENTYPE.TERM, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.WORD, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.SPECIAL_SINGLE, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.COMMA, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.MINUS, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.NUMERIC, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.QUOTE, new ParseComplex(ParseHighlightTerm)},

				{ TOKENTYPE.SPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.RESERVED, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.CONTEXTLESS_WHITESPACE, new ParseComplex(ParseSpace)},
				{ TOKENTYPE.VIRTUAL_WHITESPACE, new ParseComplex(ParseSpace)},

				{ TOKENTYPE.UNARY_TERM, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.UNARY_WORD, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseHighlightTerm)},
				{ TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseHighlightTerm)},

				{ TOKENTYPE.BINARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.PROX_BINARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.BINARY_AND_UNARY, new ParseComplex(ParseBinary)},
				{ TOKENTYPE.UNARY, new ParseComplex(ParseUnary)},
				{ TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
				{ TOKENTYPE.LBRACE, new ParseComplex(ParseLParen)},
				{ TOKENTYPE.RPAREN, new ParseComplex(ParseRParen)},
				{ TOKENTYPE.PHRASE, new ParseComplex(ParsePhrase)},
				{ TOKENTYPE.COLON, new ParseComplex(ParseSpace)}
			};


	/// <summary>
	/// Maps each recognised ParseResult flag combination to the token table for that state. Keys
	/// are compared as whole values, so SUCCESSFULL_TERM | FIRST_WORD and SUCCESSFULL_TERM need
	/// separate rows, and a combination not listed has no entry. Every referenced table must be
	/// declared above this field, because static initializers run in textual order. A key added
	/// twice makes Dictionary.Add throw during type initialization. Example: PROXED | NUMBER
	/// accepts only ZONED_WHITESPACE, through ParseProxFieldingSeperate, and PARENNED | FIELD |
	/// NUMBER accepts only UNARY_NUMERIC, through ParseProxNumber.
	/// </summary>
	internal static Dictionary<ParseResult, Dictionary<TOKENTYPE, ParseComplex>> StateTable = new Dictionary<ParseResult, Dictionary<TOKENTYPE, ParseComplex>>
	{
		/* Transition back to the top of the parse tree */
		{ParseResult.SUCCESSFULL_TERM | ParseResult.TERM_ENDED, SuccessfullTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIELD_TERM_ENDED, SuccessfullTerm},
		{ParseResult.POST_BINARY | ParseResult.FIELD_TERM_ENDED, PostBinaryOperatorTemp},
		{ParseResult.PARENNED, PostBinaryOperator},
		{ParseResult.SUCCESSFULL_TERM, SuccessfullTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD, SuccessfullTerm},
		{ParseResult.POST_BINARY, PostBinaryOperatorTemp},
		{ParseResult.UNARY, PostUnaryOperator},
		{ParseResult.PARENNED_ENDED, SuccessfullTerm},
		{ParseResult.PARENNED | ParseResult.PHRASE_PARENNED, PostBinaryOperatorTemp},
		{ParseResult.POST_BINARY | ParseResult.PHRASE_PARENNED_ENDED, PostBinaryOperatorTemp},
		{ParseResult.PARENNED | ParseResult.POST_BINARY | ParseResult.PHRASE_PARENNED, PostBinaryOperatorTemp},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASE_PARENNED_ENDED, SuccessfullTerm},
		{ParseResult.PARENNED | ParseResult.PHRASED, PhraseFieldingTwoStart},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.PHRASED | ParseResult.FIRSTED, PhraseFieldingTwo},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASED | ParseResult.FIRSTED, PhraseFieldingTwo},
		{ParseResult.PARENNED_ENDED | ParseResult.PHRASED | ParseResult.FIRSTED, PhraseFieldingTwo},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.PHRASED, PhraseFieldingTwoLight},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASED, PhraseFieldingTwoLight},
		{ParseResult.PARENNED_ENDED | ParseResult.PHRASED, PhraseFieldingTwoLight},
		{ParseResult.PROXED | ParseResult.FIELD_TERM, new Dictionary<TOKENTYPE, ParseComplex>{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseFieldFieldingSeperate) } } },
		{ParseResult.PARENNED | ParseResult.FIELD | ParseResult.FIELD_TERM, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseFieldName)},
			  {TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseFieldName)},
			  {TOKENTYPE.UNARY_TERM, new ParseComplex(ParseFieldName)},
			  {TOKENTYPE.UNARY_WORD, new ParseComplex(ParseFieldName)} } },
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.FIELD | ParseResult.FIELD_TERM, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseFieldingOneSeperate) },
			  {TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
			  {TOKENTYPE.BINARY, new ParseComplex(ParseBinary)},
			  {TOKENTYPE.PROX_BINARY, new ParseComplex(ParseBinary)} } },
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIELD | ParseResult.FIELD_TERM, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseFieldingOneSeperate) },
			  {TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
			  {TOKENTYPE.BINARY, new ParseComplex(ParseBinary)},
			  {TOKENTYPE.PROX_BINARY, new ParseComplex(ParseBinary)} } },
		{ParseResult.POST_BINARY | ParseResult.FIELD | ParseResult.FIELD_TERM, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseFieldName)},
			  {TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseFieldName)},
			  {TOKENTYPE.UNARY_TERM, new ParseComplex(ParseFieldName)},
			  {TOKENTYPE.UNARY_WORD, new ParseComplex(ParseFieldName)} } },

		{ParseResult.PARENNED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PostBinaryFieldTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, SuccesfullFieldTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, SuccesfullFieldTerm},
		{ParseResult.POST_BINARY | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PostBinaryFieldTerm},
		{ParseResult.UNARY | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PostUnaryFieldTerm},
		{ParseResult.PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, SuccesfullFieldTerm},
		{ParseResult.PARENNED | ParseResult.PHRASE_PARENNED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PostBinaryFieldTerm},
		{ParseResult.POST_BINARY | ParseResult.PHRASE_PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PostBinaryFieldTerm},
		{ParseResult.PARENNED | ParseResult.POST_BINARY | ParseResult.PHRASE_PARENNED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PostBinaryFieldTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASE_PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, SuccesfullFieldTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIELD_TERM_ENDED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, SuccesfullFieldTerm},
		{ParseResult.POST_BINARY | ParseResult.FIELD_TERM_ENDED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PostBinaryFieldTerm},
		{ParseResult.PARENNED | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PhraseFieldingTwoStart},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PhraseFieldingTwo},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PhraseFieldingTwo},
		{ParseResult.PARENNED_ENDED | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PhraseFieldingTwo},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PhraseFieldingTwoLight},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PhraseFieldingTwoLight},
		{ParseResult.PARENNED_ENDED | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.FIELD_TERM, PhraseFieldingTwoLight},


		{ParseResult.PROXED | ParseResult.POST_BINARY_ANNOTATION, new Dictionary<TOKENTYPE, ParseComplex>{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseAnnotationFieldingSeperate) } } },
		{ParseResult.PARENNED | ParseResult.FIELD | ParseResult.POST_BINARY_ANNOTATION, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseAnnotationName)},
			  {TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseAnnotationName)},
			  {TOKENTYPE.UNARY_TERM, new ParseComplex(ParseAnnotationName)},
			  {TOKENTYPE.UNARY_WORD, new ParseComplex(ParseAnnotationName)} } },
		{ParseResult.POST_BINARY | ParseResult.FIELD | ParseResult.POST_BINARY_ANNOTATION, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseAnnotationName)},
			  {TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseAnnotationName)},
			  {TOKENTYPE.UNARY_TERM, new ParseComplex(ParseAnnotationName)},
			  {TOKENTYPE.UNARY_WORD, new ParseComplex(ParseAnnotationName)} } },
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.FIELD | ParseResult.POST_BINARY_ANNOTATION, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseFieldingOneSeperate) },
			  {TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
			  {TOKENTYPE.PROX_BINARY , new ParseComplex(ParseBinary)} } },
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIELD | ParseResult.POST_BINARY_ANNOTATION, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseFieldingOneSeperate) },
			  {TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
			  {TOKENTYPE.PROX_BINARY , new ParseComplex(ParseBinary)} } },
		{ParseResult.PARENNED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PostBinaryAnnotationTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, SuccesfullAnnotationTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, SuccesfullAnnotationTerm},
		{ParseResult.POST_BINARY | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PostBinaryAnnotationTerm},
		{ParseResult.UNARY | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PostUnaryAnnotationTerm},
		{ParseResult.PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, SuccesfullAnnotationTerm},
		{ParseResult.PARENNED | ParseResult.PHRASE_PARENNED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PostBinaryAnnotationTerm},
		{ParseResult.POST_BINARY | ParseResult.PHRASE_PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PostBinaryAnnotationTerm},
		{ParseResult.PARENNED | ParseResult.POST_BINARY | ParseResult.PHRASE_PARENNED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PostBinaryAnnotationTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASE_PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, SuccesfullAnnotationTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIELD_TERM_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, SuccesfullAnnotationTerm},
		{ParseResult.POST_BINARY | ParseResult.FIELD_TERM_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PostBinaryAnnotationTerm},
		{ParseResult.PARENNED | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PhraseFieldingTwoStart},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PhraseFieldingTwo},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PhraseFieldingTwo},
		{ParseResult.PARENNED_ENDED | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PhraseFieldingTwo},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PhraseFieldingTwoLight},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PhraseFieldingTwoLight},
		{ParseResult.PARENNED_ENDED | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_ANNOTATION, PhraseFieldingTwoLight},


		{ParseResult.PROXED | ParseResult.POST_BINARY_HIGHLIGHT, new Dictionary<TOKENTYPE, ParseComplex>{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseHighlightFieldingSeperate) } } },
		{ParseResult.PARENNED | ParseResult.FIELD | ParseResult.POST_BINARY_HIGHLIGHT, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseHighlightName)},
			  {TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseHighlightName)},
			  {TOKENTYPE.UNARY_TERM, new ParseComplex(ParseHighlightName)},
			  {TOKENTYPE.UNARY_WORD, new ParseComplex(ParseHighlightName)} } },
		{ParseResult.POST_BINARY | ParseResult.FIELD | ParseResult.POST_BINARY_HIGHLIGHT, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseHighlightName)},
			  {TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseHighlightName)},
			  {TOKENTYPE.UNARY_TERM, new ParseComplex(ParseHighlightName)},
			  {TOKENTYPE.UNARY_WORD, new ParseComplex(ParseHighlightName)} } },
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.FIELD | ParseResult.POST_BINARY_HIGHLIGHT, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseFieldingOneSeperate) },
			  {TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
			  {TOKENTYPE.PROX_BINARY , new ParseComplex(ParseBinary)} } },
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIELD | ParseResult.POST_BINARY_HIGHLIGHT, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseFieldingOneSeperate) },
			  {TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
			  {TOKENTYPE.PROX_BINARY , new ParseComplex(ParseBinary)} } },
		{ParseResult.PARENNED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PostBinaryHighlightTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, SuccesfullHighlightTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, SuccesfullHighlightTerm},
		{ParseResult.POST_BINARY | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PostBinaryHighlightTerm},
		{ParseResult.UNARY | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PostUnaryHighlightTerm},
		{ParseResult.PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, SuccesfullHighlightTerm},
		{ParseResult.PARENNED | ParseResult.PHRASE_PARENNED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PostBinaryHighlightTerm},
		{ParseResult.POST_BINARY | ParseResult.PHRASE_PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PostBinaryHighlightTerm},
		{ParseResult.PARENNED | ParseResult.POST_BINARY | ParseResult.PHRASE_PARENNED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PostBinaryHighlightTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASE_PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, SuccesfullHighlightTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIELD_TERM_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, SuccesfullHighlightTerm},
		{ParseResult.POST_BINARY | ParseResult.FIELD_TERM_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PostBinaryHighlightTerm},
		{ParseResult.PARENNED | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PhraseFieldingTwoStart},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PhraseFieldingTwo},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PhraseFieldingTwo},
		{ParseResult.PARENNED_ENDED | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PhraseFieldingTwo},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PhraseFieldingTwoLight},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PhraseFieldingTwoLight},
		{ParseResult.PARENNED_ENDED | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_HIGHLIGHT, PhraseFieldingTwoLight},

		{ParseResult.PROXED | ParseResult.POST_BINARY_NOTE, new Dictionary<TOKENTYPE, ParseComplex>{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseNoteSeparate) } } },
		{ParseResult.PARENNED | ParseResult.FIELD | ParseResult.POST_BINARY_NOTE, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseNoteName)},
			  {TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseNoteName)},
			  {TOKENTYPE.UNARY_TERM, new ParseComplex(ParseNoteName)},
			  {TOKENTYPE.UNARY_WORD, new ParseComplex(ParseNoteName)} } },
		{ParseResult.POST_BINARY | ParseResult.FIELD | ParseResult.POST_BINARY_NOTE, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseNoteName)},
			  {TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseNoteName)},
			  {TOKENTYPE.UNARY_TERM, new ParseComplex(ParseNoteName)},
			  {TOKENTYPE.UNARY_WORD, new ParseComplex(ParseNoteName)} } },
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.FIELD | ParseResult.POST_BINARY_NOTE, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseFieldingOneSeperate) },
			  {TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
			  {TOKENTYPE.PROX_BINARY , new ParseComplex(ParseBinary)} } },
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIELD | ParseResult.POST_BINARY_NOTE, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseFieldingOneSeperate) },
			  {TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
			  {TOKENTYPE.PROX_BINARY , new ParseComplex(ParseBinary)} } },
		{ParseResult.PARENNED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PostBinaryNoteTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, SuccesfullNoteTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, SuccesfullNoteTerm},
		{ParseResult.POST_BINARY | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PostBinaryNoteTerm},
		{ParseResult.UNARY | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PostUnaryNoteTerm},
		{ParseResult.PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, SuccesfullNoteTerm},
		{ParseResult.PARENNED | ParseResult.PHRASE_PARENNED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PostBinaryNoteTerm},
		{ParseResult.POST_BINARY | ParseResult.PHRASE_PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PostBinaryNoteTerm},
		{ParseResult.PARENNED | ParseResult.POST_BINARY | ParseResult.PHRASE_PARENNED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PostBinaryNoteTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASE_PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, SuccesfullNoteTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIELD_TERM_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, SuccesfullNoteTerm},
		{ParseResult.POST_BINARY | ParseResult.FIELD_TERM_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PostBinaryNoteTerm},
		{ParseResult.PARENNED | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PhraseFieldingTwoStart},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PhraseFieldingTwo},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PhraseFieldingTwo},
		{ParseResult.PARENNED_ENDED | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PhraseFieldingTwo},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PhraseFieldingTwoLight},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PhraseFieldingTwoLight},
		{ParseResult.PARENNED_ENDED | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_NOTE, PhraseFieldingTwoLight},

		{ParseResult.PROXED | ParseResult.POST_BINARY_COMMUNITY, new Dictionary<TOKENTYPE, ParseComplex>{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseCommunitySeparate) } } },
		{ParseResult.PARENNED | ParseResult.FIELD | ParseResult.POST_BINARY_COMMUNITY, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseSubmissionName)},
			  {TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseSubmissionName)},
			  {TOKENTYPE.UNARY_TERM, new ParseComplex(ParseSubmissionName)},
			  {TOKENTYPE.UNARY_WORD, new ParseComplex(ParseSubmissionName)} } },
		{ParseResult.POST_BINARY | ParseResult.FIELD | ParseResult.POST_BINARY_COMMUNITY, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseSubmissionName)},
			  {TOKENTYPE.UNARY_SPECIAL_SINGLE, new ParseComplex(ParseSubmissionName)},
			  {TOKENTYPE.UNARY_TERM, new ParseComplex(ParseSubmissionName)},
			  {TOKENTYPE.UNARY_WORD, new ParseComplex(ParseSubmissionName)} } },
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.FIELD | ParseResult.POST_BINARY_COMMUNITY, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseFieldingOneSeperate) },
			  {TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
			  {TOKENTYPE.PROX_BINARY , new ParseComplex(ParseBinary)} } },
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIELD | ParseResult.POST_BINARY_COMMUNITY, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseFieldingOneSeperate) },
			  {TOKENTYPE.RBRACE, new ParseComplex(ParseRBrace)},
			  {TOKENTYPE.PROX_BINARY , new ParseComplex(ParseBinary)} } },
		{ParseResult.PARENNED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PostBinaryCommunityTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, SuccessfulCommunityTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, SuccessfulCommunityTerm},
		{ParseResult.POST_BINARY | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PostBinaryCommunityTerm},
		{ParseResult.UNARY | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PostUnaryCommunityTerm},
		{ParseResult.PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, SuccessfulCommunityTerm},
		{ParseResult.PARENNED | ParseResult.PHRASE_PARENNED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PostBinaryCommunityTerm},
		{ParseResult.POST_BINARY | ParseResult.PHRASE_PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PostBinaryCommunityTerm},
		{ParseResult.PARENNED | ParseResult.POST_BINARY | ParseResult.PHRASE_PARENNED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PostBinaryCommunityTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASE_PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, SuccessfulCommunityTerm},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIELD_TERM_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, SuccessfulCommunityTerm},
		{ParseResult.POST_BINARY | ParseResult.FIELD_TERM_ENDED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PostBinaryCommunityTerm},
		{ParseResult.PARENNED | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PhraseFieldingTwoStartCommunity},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PhraseFieldingTwoCommunity},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PhraseFieldingTwoCommunity},
		{ParseResult.PARENNED_ENDED | ParseResult.PHRASED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PhraseFieldingTwoCommunity},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PhraseFieldingTwoLightCommunity},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PhraseFieldingTwoLightCommunity},
		{ParseResult.PARENNED_ENDED | ParseResult.PHRASED | ParseResult.TERM_OPERATOR | ParseResult.POST_BINARY_COMMUNITY, PhraseFieldingTwoLightCommunity},

		{ParseResult.PROXED | ParseResult.NUMBER, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseProxFieldingSeperate) } } },
		{ParseResult.PARENNED | ParseResult.FIELD | ParseResult.NUMBER, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.UNARY_NUMERIC, new ParseComplex(ParseProxNumber) } } },
		{ParseResult.FIELD | ParseResult.NUMBER_ENDED | ParseResult.NUMBER, new Dictionary<TOKENTYPE, ParseComplex>
			{ {TOKENTYPE.ZONED_WHITESPACE, new ParseComplex(ParseFieldingOneSeperate) }, } },
		{ParseResult.PARENNED | ParseResult.TERM_OPERATOR | ParseResult.NUMBER, ProxFieldingTwoStart},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.NUMBER, ProxFieldingTwo},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.NUMBER, ProxFieldingTwo},
		{ParseResult.PARENNED_ENDED | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.NUMBER, ProxFieldingTwo},
		{ParseResult.POST_BINARY | ParseResult.FIRSTED | ParseResult.TERM_OPERATOR | ParseResult.NUMBER, ProxFieldingTwo},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.FIRST_WORD | ParseResult.TERM_OPERATOR | ParseResult.NUMBER, ProxFieldingTwoLight},
		{ParseResult.SUCCESSFULL_TERM | ParseResult.TERM_OPERATOR | ParseResult.NUMBER, ProxFieldingTwoLight},
		{ParseResult.PARENNED_ENDED | ParseResult.TERM_OPERATOR | ParseResult.NUMBER, ProxFieldingTwoLight},
		{ParseResult.POST_BINARY | ParseResult.TERM_OPERATOR | ParseResult.NUMBER, ProxFieldingTwoLight},

	};
}
