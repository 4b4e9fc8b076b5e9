#!/bin/bash
# Stand-in for the maker's cmd\hibun.exe, which can't be had: the build copies it to cmd/hibun.exe.
# It reads the lines Form1 and Form4 write to standard input (the first says what to do) and
# hands the work on to Debian's openssl (enc, dec), gfsplit/gfcombine (ss, sr) and shred (delfile).
# The licence store can't be had either: license_read and license_write always refuse.
# Success is exit 0 with nothing on standard error; a failure writes a message there, exits
# non-zero and leaves no output. Paths arrive Windows-style, with backslashes.
set -o pipefail

fail() {
	echo "hibun: $*" >&2
	exit 1
}

line() {
	IFS= read -r "$1" || fail "入力が足りません"
}

path() {
	line "$1"
	printf -v "$1" '%s' "${!1//\\//}"
}

work=$(mktemp -d) || fail "作業フォルダを作れません"
trap 'rm -rf "$work"' EXIT

line cmd
case "$cmd" in
enc|enc_b64|enc_nomagic|enc_b64_nomagic|dec|dec_b64|dec_nomagic|dec_b64_nomagic)
	line algo
	line HIBUN_PW
	path in
	path out
	export HIBUN_PW
	tmp="$out.hibun$$"
	trap 'rm -rf "$work" "$tmp"' EXIT
	if [[ $cmd == enc* ]]; then
		c="$work/c"
		openssl enc -e "-$algo" -pbkdf2 -pass env:HIBUN_PW -in "$in" -out "$c" || exit 1
		# _nomagic: the salt stays, the "Salted__" before it goes
		[[ $cmd == *_nomagic ]] && { tail -c +9 "$c" > "$work/n" || exit 1; c="$work/n"; }
		if [[ $cmd == *_b64* ]]; then
			openssl base64 -in "$c" -out "$tmp" || exit 1
		else
			mv "$c" "$tmp" || exit 1
		fi
	else
		c="$in"
		[[ $cmd == *_b64* ]] && { openssl base64 -d -in "$c" -out "$work/c" || exit 1; c="$work/c"; }
		[[ $cmd == *_nomagic ]] && { { printf 'Salted__' && cat "$c"; } > "$work/n" || exit 1; c="$work/n"; }
		openssl enc -d "-$algo" -pbkdf2 -pass env:HIBUN_PW -in "$c" -out "$tmp" 2> /dev/null || fail "復号できません（パスワードか形式が違います）"
	fi
	mv "$tmp" "$out" || exit 1
	;;
ss|ss_b64)
	# each share: its 3-digit share number, then gfsplit's share; _b64 writes that as base64
	line threshold
	line count
	path in
	outs=()
	for ((i = 0; i < count; i++)); do
		path o
		outs+=("$o")
	done
	trap 'rm -rf "$work" "${outs[@]/%/.hibun$$}"' EXIT
	gfsplit -n "$threshold" -m "$count" "$in" "$work/s" || exit 1
	shares=("$work"/s.*)
	for ((i = 0; i < count; i++)); do
		{ printf '%s' "${shares[i]##*.}" && cat "${shares[i]}"; } > "$work/t" || exit 1
		if [[ $cmd == ss_b64 ]]; then
			openssl base64 -in "$work/t" -out "${outs[i]}.hibun$$" || exit 1
		else
			mv "$work/t" "${outs[i]}.hibun$$" || exit 1
		fi
	done
	for o in "${outs[@]}"; do
		mv "$o.hibun$$" "$o" || exit 1
	done
	;;
sr|sr_b64)
	line threshold
	path out
	path share1
	path share2
	tmp="$out.hibun$$"
	trap 'rm -rf "$work" "$tmp"' EXIT
	for s in "$share1" "$share2"; do
		t="$s"
		[[ $cmd == sr_b64 ]] && { openssl base64 -d -in "$s" -out "$work/t" || exit 1; t="$work/t"; }
		n=$(head -c 3 "$t")
		[[ $n =~ ^[0-9]{3}$ ]] || fail "分散ファイルではありません: $s"
		tail -c +4 "$t" > "$work/s.$n" || exit 1
	done
	[[ $(ls "$work"/s.* | wc -l) == "$threshold" ]] || fail "同じ分散ファイルからは復元できません"
	gfcombine -o "$tmp" "$work"/s.* || exit 1
	mv "$tmp" "$out" || exit 1
	;;
delfile)
	path f
	shred -u "$f" || exit 1
	;;
license_read)
	fail "ライセンス情報を読めません（この環境ではライセンスの保存先がありません）"
	;;
license_write)
	line key
	fail "ライセンスを登録できません（この環境ではライセンスの保存先がありません）"
	;;
*)
	fail "不明な処理です: $cmd"
	;;
esac
