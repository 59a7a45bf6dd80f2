// End-to-end run of BookRegistry.Client in headless Chromium (Debian's chromium) against a running
// BookRegistry.Server, which serves the client and answers its requests.
//   E2E_BASE_URL  the server's address (default http://127.0.0.1:5080/, as the README starts it)
//   E2E_USER, E2E_PASSWORD  a user of the server's database (default user1 / 12345)
//   E2E_OUT  folder of the screenshots (default ./out)
// Prints "N passed, N failed" and exits non-zero when a job fails.
import { chromium } from 'playwright-core';
import { mkdirSync } from 'node:fs';

const base = (process.env.E2E_BASE_URL || 'http://127.0.0.1:5080/').replace(/\/?$/, '/');
const user = process.env.E2E_USER || 'user1', password = process.env.E2E_PASSWORD || '12345';
const out = process.env.E2E_OUT || new URL('./out/', import.meta.url).pathname;
mkdirSync(out, { recursive: true });

const browser = await chromium.launch({ executablePath: process.env.CHROMIUM || '/usr/bin/chromium', args: ['--no-sandbox'] });
const page = await browser.newPage({ viewport: { width: 1280, height: 900 } });
page.setDefaultTimeout(30000);
page.on('pageerror', e => console.log('[pageerror]', e.message));
page.on('console', m => { if (m.type() === 'error') console.log('[console.error]', m.text().slice(0, 500)); });
page.on('dialog', d => { console.log('[dialog]', d.message()); d.dismiss(); });

let passed = 0, failed = 0;
async function job(name, body) {
   try { await body(); passed++; console.log('PASS', name); }
   catch (e) { failed++; console.log('FAIL', name, '-', e.message.split('\n')[0]); await page.screenshot({ path: out + 'fail-' + name.replace(/\W+/g, '_') + '.png' }).catch(() => { }); }
}
function check(condition, message) { if (!condition) throw new Error(message); }
// The page is usable once the client has loaded it and unblocked the input.
async function settled() {
   await page.waitForFunction(() => document.querySelector('#app #mainlayout_BodyDIV, #app #notfound_layout_BodyDIV')
      && !document.body.classList.contains('input_blocked') && document.querySelector('#BusyStateDIV').style.display === 'none');
   await page.waitForTimeout(300);
}
async function messageBoxText() {
   await page.waitForSelector('body.service_dialog_open #messagebox_TextSPAN');
   return page.innerText('#messagebox_TextSPAN');
}
async function closeMessageBox() {
   await page.click('#messagebox_AcceptBUTTON, #messagebox_CloseBUTTON');
   await page.waitForFunction(() => !document.body.classList.contains('service_dialog_open'));
}
const requisiteSelects = () => page.locator('#pg_home_ControlsTABLE select.pg_home_RequisiteSELECT');
async function selectBooks() {
   await page.click('#pg_home_SelectBooksBUTTON');
   await settled();
}
const bookName = 'E2E book ' + Date.now().toString(36);

await job('home page loads the five lists', async () => {
   await page.goto(base); await settled();
   await page.waitForFunction(() => [...document.querySelectorAll('select.pg_home_RequisiteSELECT')].every(s => s.options.length > 1));
   check(await requisiteSelects().count() === 5, 'five requisite lists expected');
   await page.screenshot({ path: out + 'home.png', fullPage: true });
});

await job('select books by author', async () => {
   await requisiteSelects().nth(0).selectOption({ index: 1 }); await settled();
   await selectBooks();
   const rows = await page.locator('#cmp_booklist_TABLE tbody tr').count();
   check(rows > 0 || await page.locator('#cmp_booklist_DIV').count() === 1, 'no book list shown');
   await page.screenshot({ path: out + 'home-selection.png', fullPage: true });
});

await job('reset requisites', async () => {
   await page.click('#pg_home_ResetRequisitesBUTTON'); await settled();
   check(await requisiteSelects().nth(0).evaluate(s => s.selectedIndex) <= 0, 'author list not reset');
});

await job('authorization: wrong password shows the error', async () => {
   await page.goto(base + 'authorization'); await settled();
   const inputs = page.locator('#pg_authorization_UNPFrameDIV input');
   await inputs.nth(0).fill(user); await inputs.nth(1).fill(password + '-wrong');
   await page.click('#pg_authorization_OpenSessionBUTTON');
   const text = await messageBoxText();
   check(text.length > 0, 'no error message');
   await closeMessageBox(); await settled();
});

await job('authorization: log in opens the session', async () => {
   const inputs = page.locator('#pg_authorization_UNPFrameDIV input');
   await inputs.nth(1).fill(password);
   await page.click('#pg_authorization_OpenSessionBUTTON');
   await page.waitForSelector('#mainlayout_SessionHeaderDIV'); await settled();
});

await job('add a book through the book card', async () => {
   if (!page.url().endsWith('/') || await page.locator('#pg_home_MainContentDIV').count() === 0) { await page.goto(base); await settled(); }
   await page.waitForFunction(() => [...document.querySelectorAll('select.pg_home_RequisiteSELECT')].every(s => s.options.length > 1));
   await page.click('text=Add new book'); await settled();
   await page.waitForSelector('#bookcard_HeaderDIV');
   await page.screenshot({ path: out + 'book-card.png', fullPage: true });
   const edits = page.locator('#app input:visible');
   await edits.nth(0).fill(bookName); await edits.nth(0).press('Tab');
   await edits.nth(1).fill('978-5-' + Date.now() % 100000); await edits.nth(1).press('Tab');
   await edits.nth(2).fill('2001'); await edits.nth(2).press('Tab');
   const selects = page.locator('#app select:visible');
   for (let i = 0; i < await selects.count(); i++) { await selects.nth(i).selectOption({ index: 1 }); await page.waitForTimeout(200); }
   await page.fill('#bookcard_DescriptionTEXTAREA', 'Added by the end-to-end run.');
   await page.click('text=ADD BOOK-RECORD');
   await page.waitForSelector('#pg_home_MainContentDIV:not([style*="none"])'); await settled();
});

await job('the added book is in the next selection', async () => {
   const nameEdit = page.locator('#pg_home_ControlsTABLE input.pg_home_RequisiteINPUT').nth(0);
   await nameEdit.fill(bookName); await nameEdit.press('Tab'); await settled();
   await selectBooks();
   await page.waitForSelector('#cmp_booklist_TABLE');
   check((await page.innerText('#cmp_booklist_TABLE')).includes(bookName), 'added book not listed');
   await page.screenshot({ path: out + 'home-added-book.png', fullPage: true });
});

await job('book information sub-page', async () => {
   await page.click('#cmp_booklist_TABLE tbody tr button'); await settled();
   check((await page.innerText('#cmp_bookinfo_DIV')).includes(bookName), 'book information not shown');
   await page.click('#cmp_bookinfo_CloseBUTTON'); await settled();
   await page.waitForSelector('#cmp_booklist_TABLE');
});

await job('fetchdata: weather forecast', async () => {
   await page.goto(base + 'fetchdata'); await settled();
   await page.click('#pg_fetchdata_GetDataBUTTON'); await settled();
   await page.waitForSelector('#app table.table tbody tr');
});

await job('fetchdata: with test delay', async () => {
   await page.click('text=Perform test delay'); await settled();
   await page.click('#pg_fetchdata_GetDataBUTTON');
   await page.waitForSelector('#BusyStateDIV:not([style*="none"])');
   await settled();
   await page.waitForSelector('#app table.table tbody tr');
   await page.click('text=Perform test delay'); await settled();
});

await job('fetchdata: simulate error shows the error', async () => {
   await page.click('text=Simulate error'); await settled();
   await page.click('#pg_fetchdata_GetDataBUTTON');
   await messageBoxText(); await closeMessageBox(); await settled();
   check((await page.innerText('#pg_fetchdata_PageErrorMessageP')).length > 0, 'no page error message');
});

await job('about and error pages', async () => {
   await page.goto(base + 'about'); await settled();
   check((await page.innerText('#app')).includes('BookRegistry'), 'about page text');
   await page.goto(base + 'error'); await settled();
});

await job('about: an unexpected error leads to the error page', async () => {
   await page.goto(base + 'about'); await settled();
   await page.click('text=Throw unexpected error');
   await page.waitForURL(base + 'error'); await settled();
   const text = await page.innerText('#app');
   check(text.includes('Test error #2') && text.includes('Test error #1'), 'error details not shown');
   await page.screenshot({ path: out + 'error-page.png', fullPage: true });
   await page.click('text=Forget this error');
   await page.waitForSelector('#pg_home_MainContentDIV'); await settled();
   check(await page.isEnabled('#MainPageDropDownButton'), 'menu disabled after the reset');
});

await job('not-found page on a direct load leaves the menu enabled', async () => {
   await page.goto(base + 'no/such/page'); await settled();
   check((await page.innerText('#notfound_layout_BodyDIV')).includes('does not exist'), 'not-found text');
   check(await page.isEnabled('#MainPageDropDownButton'), 'menu disabled');
   await page.screenshot({ path: out + 'not-found.png', fullPage: true });
});

await job('menu navigates', async () => {
   await page.goto(base + 'about'); await settled();
   await page.click('#MainPageDropDownButton');
   await page.click('#brivomex_MI_HomeA'); await settled();
   await page.waitForSelector('#pg_home_MainContentDIV');
});

await browser.close();
console.log(`${passed} passed, ${failed} failed`);
process.exit(failed ? 1 : 0);
