#!/usr/bin/env bash
# Starts the site with start.sh, drives it with curl and stops it. Needs a build first.
cd "$(dirname "$0")" || exit 1
export PORT=${PORT:-8090}
site=http://127.0.0.1:$PORT
jar=$(mktemp)
./start.sh > "$jar.log" 2>&1 &
server=$!
trap 'kill $server; rm -f "$jar" "$jar.log"' EXIT
for i in $(seq 120); do curl -sf -o /dev/null "$site/" && break; sleep 1; done
passed=0 failed=0
check() {
    if grep -qF -- "$2" <<< "$3"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
}
get() {
    curl -s -b "$jar" -c "$jar" -w '\n%{http_code} %{redirect_url}|' "$site$1"
}
post() {
    curl -s -b "$jar" -c "$jar" -w '\n%{http_code} %{redirect_url}|' --data-urlencode "result=$1" "$site/Home/HandleBackendResponse"
}
result() {
    printf '{"outcome":"%s","userId":"%s"}' "$1" "$2" | base64 -w0
}

home=$(get /)
check "home page" "<title>Welcome</title>" "$home"
for page in Nemid/Logon Nemid/SignText Nemid/SignPdf Keyfile/Logon Keyfile/SignText Keyfile/SignPdf; do
    check "home links $page" "href=\"/$page\"" "$home"
done
check "Index.aspx redirects" "302 $site/|" "$(get /Index.aspx)"

for file in /Content/style/site.css /Content/style/materialize/css/materialize.css /Scripts/modernizr- /Content/style/materialize/js/materialize.min.js; do
    check "one tag for $file" 1 "$(grep -c "\"$file" <<< "$home")"
    check "$file served" 200 "$(get "$(grep -o "$file[^\"]*" <<< "$home")")"
done

check "frame page served" 200 "$(get /frame.html)"
pdf=$(base64 -w0 src/App_Data/test.pdf)
for flow in Nemid Keyfile; do
    check "$flow logon" '<iframe src="/frame.html">' "$(get /$flow/Logon)"
    check "$flow sign text" '"signText":"IT-løsning fra Dalmelin\nLicens' "$(get /$flow/SignText)"
    check "$flow sign PDF" "\"signText\":\"$pdf\",\"signTextFormat\":\"pdf\"" "$(get /$flow/SignPdf)"
done
check "Nemid logon context" '"transactionContext":"Du er ved at godkende login' "$(get /Nemid/Logon)"

check "ShowResult needs login" "302 $site/Nemid/Logon?ReturnUrl=" "$(get /SecureArea/ShowResult)"
check "valid result logs in" "302 $site/SecureArea/ShowResult" "$(post "$(result success user-42)")"
check "ShowResult shows the user" "SubjectSerialNumber&quot;: &quot;user-42&quot;" "$(get /SecureArea/ShowResult)"
sed -i /ASP.NET_SessionId/d "$jar"
check "new session signs out" "302 $site/Nemid/Logon|" "$(get /SecureArea/ShowResult)"
check "signed out" "302 $site/Nemid/Logon?ReturnUrl=" "$(get /SecureArea/ShowResult)"

check "empty result" "Status: EmptyResult" "$(post "")"
check "cancelled result" "Status: NotSuccessful" "$(post "$(result cancelled user-42)")"
page=$(get /Error/OnValidationException)
check "validation error page" "<title>Validation Error</title>" "$page"
check "validation error page answers" "200 |" "$page"

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
